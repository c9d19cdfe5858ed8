/*
 * Turns accumulated damage into stages: with stageHp 10, damage of 25 is stage 2, and the stage
 * never goes above maxStages.
 */
using UnityEngine;

public class DestroyableCarPartBase : BaseMonoBehaviour
{
    [SerializeField] private int maxStages = 3;
    [SerializeField] private float stageHp = 10f;

    private float damage;

    public int MaxStages => maxStages;
    public int CurrentStage => Mathf.Min((int)(damage / stageHp), maxStages);

    public void Damage(float value)
    {
        damage += value;
    }
}
