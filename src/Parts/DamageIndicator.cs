/*
 * Moves the damage indicator to a position and shows it.
 */
using UnityEngine;

public class DamageIndicator : MonoBehaviourSingleton<DamageIndicator>
{
    [SerializeField] private Transform indicator;

    public void SetDamage(Vector3 position)
    {
        indicator.position = position;
        indicator.gameObject.SetActive(true);
    }
}
