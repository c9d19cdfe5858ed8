/*
 * Serializable vehicle settings whose DefaultTypeArmor starts at 1000.
 */
using System;

[Serializable]
public class VehicleConfig
{
    public int DefaultTypeArmor = 1000;
}
