/*
 * Serializable record pairing a page name and its key with a list of car configurations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerCarPage
{
    public string pageName;
    public string pageNameKey;
    public List<CarConfig> playerCars;
}
