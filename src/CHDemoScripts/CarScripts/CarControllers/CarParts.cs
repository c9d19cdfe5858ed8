/*
 * Serializable car part with hit points, collider settings and listeners. CreateDamage only
 * subtracts; the part becomes Destroyed when a later CheckPart finds hp at zero or below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CarParts
{
    public PartType type;
    public float hp;
    public float colliderHeight;
    public Vector2 colliderActiveRange;
    public List<ShootListener> colliderListeners;

    public void CreateDamage(float damage)
    {
        hp -= damage;
    }

    public void CheckPart()
    {
        if (hp <= 0)
            type = PartType.Destroyed;
    }
}
