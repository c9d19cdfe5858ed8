/*
 * The player car exposes its UI and effects and reads its vehicle data from the player manager's
 * current data. A forced stop zeroes its rigidbody's velocities, and its gun is shown only for gun
 * boosters.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour
{
    [SerializeField] private CarUI ui;
    [SerializeField] private CarEffects effects;
    [SerializeField] private Rigidbody body;
    [SerializeField] private GameObject gun;

    public CarUI UI => ui;
    public CarEffects Effects => effects;
    public VehicleConfig Data => PlayerManager.Instance.CurrentData.VehiclesList;

    public float CurrentHpBooster
    {
        get
        {
            var items = PlayerManager.Instance.CurrentData.VehicleItems;
            var health = items.Find(x => x.Type == BoosterType.Health);
            var vehicleBooster = items.Find(x => x.Type == BoosterType.Vehicle);
            // Takes the first Health booster's amount plus half of the first Vehicle booster's
            // amount: 4 and 3 give 5.5. A missing booster adds 0.
            float hpBooster = 0;
            if (health != null) hpBooster = health.BoostersAmount;
            if (vehicleBooster != null) hpBooster += (float)vehicleBooster.BoostersAmount / 2;
            return hpBooster;
        }
    }

    public void ForceStop()
    {
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
    }

    public void SetGun(BoosterType type)
    {
        gun.SetActive(type.IsGunBooster());
    }
}
