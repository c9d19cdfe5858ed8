/*
 * Holds per-level tuning values and counters, and picks which car type the level uses.
 * UpdateFlowType counts owned cars per type from CarsManager, follows the Seq order when at most
 * one type has cars, and otherwise picks one stocked type at random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class LevelConfig {

    public int                  enemyCarsCount;
    public int                  destroyedCars;
    public int                  addCoins;
    public CarType              CurrentCarType { get; private set; }
    public LevelFlow            flow;
    public bool                 IsLevelComplete;
    public LevelSummary         LevelInfo;
    public LevelFlowConfig      levelConfig;
    public List<int>            boosterCarLevels;
    public List<int>            decorShopLevels;
    public int                  progressPerLevel;
    public int                  levelsBeforeYellow;
    public int                  levelsBeforeRed;
    public int                  addYellowRoads;
    public int                  addRedRoads;
    public int                  yellowRoadStrat;
    public int                  redRoadStrat;
    public List<LevelEnemy>     enemies;
    
    public void UpdateFlowType() {
        // Add throws if CarsSettings lists the same type twice.
        var carNumbers = new Dictionary<CarType, int>();
        foreach (var carConfigSO in CarsManager.Instance.CarsSettings)
        {
            carNumbers.Add(carConfigSO.type, CarsManager.Instance.Cars[carConfigSO.type].Count);
        }

        var typesWithCars = 0;
        foreach (var car in carNumbers)
        {
            if (car.Value > 0)
            {
                typesWithCars++;
            }
        }

        // With zero or one stocked type, the choice is the first type in Seq order that has cars.
        // If none has cars, control falls through to the random pick, which then matches nothing
        // and leaves CurrentCarType unchanged.
        if (typesWithCars <= 1)
        {
            foreach (var carSeq in Seq.Instance.Sequence)
            {
                foreach (var car in carSeq.Element)
                {
                    if (carNumbers[car] > 0)
                    {
                        CurrentCarType = car;
                        return;
                    }
                } 
            }
        }

        // The int overload excludes the max, so with counts A:0, B:3, C:2 pickedIndex is 0 or 1
        // and selects B or C in dictionary enumeration order.
        var pickedIndex = Random.Range(0, typesWithCars);
        var i = 0;
        foreach (var car in carNumbers)
        {
            if (car.Value > 0)
            {
                if (i == pickedIndex)
                {
                    CurrentCarType = car.Key;   
                }
                i++;
            }
        }
    }
}
