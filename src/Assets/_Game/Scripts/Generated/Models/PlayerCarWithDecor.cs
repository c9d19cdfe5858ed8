/*
 * Holds one player car's type and decor, its garage, powerup and color indices, and the scene
 * objects for its shields and indicators. The indicator objects are shown or hidden together
 * through one method.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCarWithDecor
{
    public PlayerCarType type;
    public List<DecorTypeAndValue> decor;

    public int GarageIndex;
    public int GarageSplit;
    public int GarageAssemblyOrder;
    public int PowerupIndex;
    public int CurrentColorIndex;
    public int CurrentColorIndexInResources;
    /// <summary>
    /// Both object lists start empty, so SetRealIndicatorsVisibility does nothing until objects are
    /// added.
    /// </summary>
    public List<GameObject> ShieldsPositions = new List<GameObject>();
    public List<GameObject> RealIndicators = new List<GameObject>();

    /// <summary>
    /// Built from the enum's ToString, so renaming a PlayerCarType member changes this name.
    /// </summary>
    public string Name => type.ToString();

    public void SetRealIndicatorsVisibility(bool visible)
    {
        // Calls SetActive with the same flag on each entry in list order.
        RealIndicators.ForEach(x => x.SetActive(visible));
    }
}
