/*
 * Serializable car config naming its car type.
 */
using System;

[Serializable]
public class CarConfig
{
    public CarType type;
}
