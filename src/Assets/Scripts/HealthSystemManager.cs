/*
 * Shows the player's health as a row of bar images plus a rounded number. Both are recomputed from
 * PlayerManager's current and maximum HP on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthSystemManager : MonoBehaviour
{
    [SerializeField] private List<Image> hpLines;
    [SerializeField] private Text hpText;

    public List<Image> HpLines => hpLines;

    public void CalculateNewHpPercent()
    {
        DecreaseHp(0);
    }

    /// <summary>
    /// Clamp01 keeps the fraction within 0 to 1, so HP above the maximum lights every line and zero
    /// HP lights none. For example, 45 of 100 HP over 10 lines gives ceil(4.5) = 5 lines, and any
    /// positive HP keeps at least one.
    /// </summary>
    public void DecreaseHp(float damage)
    {
        var hpPercent = Mathf.Clamp01(PlayerManager.Instance.HpValue / PlayerManager.Instance.HpMax);
        var lines = Mathf.CeilToInt(hpPercent * hpLines.Count);
        UpdateHpText(PlayerManager.Instance.HpValue, lines);
        SetPrevHp(lines);
    }

    public void UpdateHpText(float hp, int lines)
    {
        hpText.text = Mathf.RoundToInt(hp).ToString();
    }

    public void SetPrevHp(int lines)
    {
        // Line i is shown when i is below lines, so the visible lines always start from the front
        // of the list.
        for (int i = 0; i < hpLines.Count; i++)
            hpLines[i].gameObject.SetActive(i < lines);
    }
}
