/*
 * Serializable tuning for one OffsetType: a total time, a sideways offset with forward and back
 * curves, and a Y rotation range between a minimum and a maximum, also with forward and back
 * curves.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PlayerOffsetConfig
{
    public OffsetType type;
    public float fullTime;
    [Space]
    public float offsetX;
    public AnimationCurve forwardX;
    public AnimationCurve backX;
    [Space]
    public float rotateYMin;
    public float rotateYMax;
    public AnimationCurve forwardY;
    public AnimationCurve backY;
}
