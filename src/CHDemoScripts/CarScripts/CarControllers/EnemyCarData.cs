/*
 * Pairs an enemy car view with a trigger flag; IsExplode asks the view whether it is destroyed.
 */
using System;

[Serializable]
public class EnemyCarData
{
    public CarViewBase carView;
    public bool triggerByPlayerOrCar;
    public bool IsExplode => carView.IsCarDestroyed();
}
