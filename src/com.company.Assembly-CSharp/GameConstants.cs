/*
 * Holds game-wide static tuning values and string keys naming where money is gained or spent.
 */
using UnityEngine;

public static class GameConstants
{
    public static int BoostersToSpawn = 3;
    public static float BulletFlySpeed = 30f;
    public static float SpeedStart = 1f;

    /// <summary>
    /// Keys for income sources; OutcomePlaces below holds the keys for spending.
    /// </summary>
    public class IncomePlaces
    {
        public static string LevelComplete = "LEVEL_COMPLETE";
        public static string MissionComplete = "MISSION_COMPLETE";
        public static string AllMissionsComplete = "ALL_MISSIONS_COMPLETE";
        public static string BossMoney = "BOSS_MONEY";
        public static string MoneyBooster = "MONEY_BOOSTER";
        public static string GarageAddCoins = "GARAGE_ADD_COINS";
    }

    public class OutcomePlaces
    {
        public static string DecorShop = "DECOR_SHOP";
        public static string DecorUpgradeShop = "DECOR_UPGRADE";
        public static string PaintCar = "PAINT_CAR";
        public static string GarageBuyCar = "GARAGE_BUY_CAR";
    }
}
