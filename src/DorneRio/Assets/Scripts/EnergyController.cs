/*
 * Saves energy at its maximum, five unless set in the inspector, under the Energy key.
 */
using UnityEngine;

public class EnergyController : MonoBehaviourSingleton<EnergyController>
{
    private const string ENERGY_KEY = "Energy";

    [SerializeField] private int maxEnergy = 5;

    public void RefillEnergy()
    {
        PlayerPrefs.SetInt(ENERGY_KEY, maxEnergy);
    }
}
