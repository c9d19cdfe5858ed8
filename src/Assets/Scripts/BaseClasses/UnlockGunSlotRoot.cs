/*
 * Counts tutorial clicks on gun slots to reveal a continue button, and later asks one hidden slot
 * to check for a lost item. The flag continueDisplayed is set by ShowContinue and HideContinue and
 * blocks further click counting. The handler for GunsManager.OnNewGunUnlocked is attached only
 * while the object is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UnlockGunSlotRoot : BaseMonoBehaviour
{
    [SerializeField]
    private List<UnlockGunSlot> _gunSlots;


    [SerializeField]
    private RectTransform continueRoot;


    private bool continueDisplayed;
    private int tutorClicksCount = 0;

    private void Start()
    {
    }

    // Возвращаемся
    private void OnEnable()
    {
        // Removing the handler in OnDisable stops the static event from reaching this object while
        // it is disabled or destroyed.
        GunsManager.OnNewGunUnlocked += OnNewGunUnlocked;
    }

    // Покидаем
    private void OnDisable()
    {
        GunsManager.OnNewGunUnlocked -= OnNewGunUnlocked;
    }



    #region << Активация, Ган >>
    // Монетки забрали
    public void OnMoneyTaken()
    {
        if (continueDisplayed)
            return;
    }

    // Тутор. Кликнули по слоту гана
    public void OnTuturSlotClicked()
    {
        if (continueDisplayed == false)
        {
            tutorClicksCount++;
            // The check is >= 3 and the flag is not set here, so the third click and every later
            // one reactivate continueRoot.
            if (tutorClicksCount >= 3)
                continueRoot.gameObject.SetActive(true);
        }
    }
    // Новый гвн открыт
    private void OnNewGunUnlocked(GunType type)
    {
    }
    #endregion


    #region << Показ, Скрытие >>
    // Показываем continue
    private void ShowContinue()
    {
        continueDisplayed = true;

        continueRoot.gameObject.SetActive(true);
    }

    // Повторно скрытие кнопки 
    public void HideContinue()
    {
        continueDisplayed = true;
        continueRoot.gameObject.SetActive(false);
    }
    // Check вещей уже после клика на монеты, рандом
    public void CheckLoseItem()
    {
        StartCoroutine(C_CheckLoseItem());
    }

    IEnumerator C_CheckLoseItem()
    {
        // The scan of the slots starts 0.2 seconds after CheckLoseItem is called.
        yield return new WaitForSeconds(0.2f);

        foreach (UnlockGunSlot gs in _gunSlots)
        {
            // Only the first inactive slot in list order is checked, because break stops the loop;
            // if every slot is active, nothing happens.
            if (gs.gameObject.activeSelf == false)
            {
                gs.CheckLoseItem();
                break;
            }
        }
    }
    #endregion


    // Кидаем данные по слотам
    public void SetSlotsData(CongratStates state)
    {
    }
}
