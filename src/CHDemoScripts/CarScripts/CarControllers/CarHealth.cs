/*
 * Singleton holding the car's part list, full capacities for base, driver and gun, a base scale,
 * two collider animators and a tutorial object.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarHealth : MonoBehaviourSingleton<CarHealth>
{
    [SerializeField] private List<CarParts> carParts;
    public List<CarParts> CarParts => carParts;
    public float FullBaseContainer;
    public float FullDriverContainer;
    public float FullGunHp;
    public float BaseScale;
    public Animator leftColliderAnimator;
    public Animator rightColliderAnimator;
    public GameObject rocketTutorialHolder;
}
