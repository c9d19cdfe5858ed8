/*
 * Singleton holding the player car, a body object and the per-car decor list. SetBodyVisibility
 * switches the body on and off. CheckpointManager moves this object's transform to spawn points.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerMotion : MonoBehaviourSingleton<PlayerMotion>
{
    [SerializeField] private PlayerCar car;
    [SerializeField] private GameObject body;
    [SerializeField] private List<PlayerCarWithDecor> carDecorators;

    public PlayerCar Car => car;
    public List<PlayerCarWithDecor> CarDecorators => carDecorators;

    public void SetBodyVisibility(bool visible)
    {
        body.SetActive(visible);
    }
}
