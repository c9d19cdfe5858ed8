/*
 * Singleton holding player customization and car spacing, plus one static enemy car list shared by
 * all instances.
 */
using System.Collections.Generic;

public class GameController : MonoBehaviourSingleton<GameController>
{
    public static List<EnemyCarData> enemyCars = new List<EnemyCarData>();

    public PlayerCustomization playerCustomization;
    public CarTakera CarTakera;
}
