/*
 * Looks up AnimationCurve values by string id in an inspector-assigned list, falling back to the
 * first entry when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CurvesManager : MonoBehaviourSingleton<CurvesManager>
{
    [SerializeField] private List<CurveWithId> curves;

    private void Awake()
    {
        
    }

    public AnimationCurve GetCurveById(string id)
    {
        var curveWithId = curves.Find(x => x.id == id);
        // Find returns the first match, so duplicate ids resolve to the earliest entry; the
        // fallback requires a non-empty list.
        return curveWithId == null ? curves[0].curve : curveWithId.curve;
    }
    
    [Serializable]
    public class CurveWithId
    {
        public string id;
        public AnimationCurve curve;
    }
}
