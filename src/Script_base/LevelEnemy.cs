/*
 * Rebuilds CarsManager.Cars for a level: an empty list for each configured type, then one matching
 * config for each listed car, duplicates kept.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LevelEnemy
{
    public List<CarType> cars;

    public void Setup()
    {
        var manager = CarsManager.Instance;
        manager.Cars.Clear();
        foreach (var config in manager.CarsSettings)
        {
            manager.Cars[config.type] = new List<CarConfig>();
        }
        foreach (var type in cars)
        {
            // A type with no config throws here; Find takes the first config of that type.
            manager.Cars[type].Add(manager.CarsSettings.Find(x => x.type == type));
        }
    }
}
