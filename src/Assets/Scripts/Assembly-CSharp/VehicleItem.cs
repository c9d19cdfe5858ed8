/*
 * Serializable pairing of a booster type with a booster amount.
 */
using System;

[Serializable]
public class VehicleItem
{
    public BoosterType Type;
    public int BoostersAmount;
}
