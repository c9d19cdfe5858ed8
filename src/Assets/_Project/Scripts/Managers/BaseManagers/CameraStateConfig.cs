/*
 * Serializable per-state camera settings: transition speed, target position, rotation and field of
 * view, each with a DOTween easing, plus a follow multiplier.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class CameraStateConfig
{
    public CameraState type;
    public float transitionSpeed;
    public Vector3 posOuput;
    public Ease posEase;
    public Vector3 rotateInput;
    public Ease rotateEase;
    public float fovOuput;
    public Ease fovEase;
    public float followMp;
}
