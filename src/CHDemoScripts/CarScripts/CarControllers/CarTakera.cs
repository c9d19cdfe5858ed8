/*
 * Spacing values for cars. GetNextCarPos steps forward OffsetBtwChars per step; for example, 2
 * steps of 1.5 gives 3 units.
 */
using System;
using UnityEngine;

[Serializable]
public class CarTakera
{
    public float DetalLenght;
    public float TimingDistance;
    public float OffsetBtwChars;
    public float PosOffset;

    public Vector3 GetNextCarPos(CarViewBase car, int steps)
    {
        return car.Transform.position + car.Transform.forward * (OffsetBtwChars * steps);
    }
}
