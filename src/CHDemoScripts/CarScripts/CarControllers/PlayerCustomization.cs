/*
 * Serializable player setting for the damage reduction a character gives.
 */
using System;

[Serializable]
public class PlayerCustomization
{
    public float DamageReducedByCharacter;
}
