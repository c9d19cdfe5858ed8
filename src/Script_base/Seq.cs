/*
 * Singleton holding car sequences set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class Seq : MonoBehaviourSingleton<Seq>
{
    [SerializeField] private List<CarSequence> sequence;

    public List<CarSequence> Sequence => sequence;
}
