/*
 * Holds the enemy car views and damages, by the given amount, every view within radius of a center
 * point, the boundary included.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyCarViewController : MonoBehaviourSingleton<EnemyCarViewController>
{
    [SerializeField] private List<CarViewBase> views;
    public List<CarViewBase> Views => views;

    public void DamageCloserCars(Vector3 center, float radius, int damage)
    {
        foreach (var view in views)
            if (Vector3.Distance(view.transform.position, center) <= radius)
                view.DamageCar(damage);
    }
}
