/*
 * Exposes the HealthSystemManager assigned in the Inspector to other scripts.
 */
using UnityEngine;

public class CarUI : MonoBehaviour
{
    [SerializeField] private HealthSystemManager healthSystemManager;

    public HealthSystemManager HealthSystemManager => healthSystemManager;
}
