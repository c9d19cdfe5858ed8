/*
 * Singleton holding car configs from the inspector and a dictionary of configs per car type, which
 * LevelEnemy.Setup fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarsManager : MonoBehaviourSingleton<CarsManager>
{
    [SerializeField] private List<CarConfig> carsSettings;

    public List<CarConfig> CarsSettings => carsSettings;
    public Dictionary<CarType, List<CarConfig>> Cars { get; } = new Dictionary<CarType, List<CarConfig>>();
}
