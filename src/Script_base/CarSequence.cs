/*
 * Serializable ordered list of car types.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CarSequence
{
    public List<CarType> Element;
}
