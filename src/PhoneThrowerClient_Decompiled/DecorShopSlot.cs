/*
 * Groups one decor slot's serialized interface pieces (main and empty roots, a button area with a
 * video-wait widget, free-take and video-take button roots, a cost label and an icon) with its
 * decor data and two flags: whether the decor is a video one, and whether it was bought.
 */
using Dreamteck.Forever;
using UnityEngine;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;

// Slot for planting/buying decor.
public class DecorShopSlot : BaseMonoBehaviour
{
    [SerializeField] private RectTransform mainRoot;

    [SerializeField] private RectTransform emptyRoot;

    /// <summary>
    /// Space only adds a gap before this group in the Unity inspector and has no runtime effect.
    /// </summary>
    [Space] [SerializeField] private RectTransform buttonRoot;

    [SerializeField] private VideoWait buttonVideo;

    [SerializeField] private RectTransform freeTakeButtonRoot;

    [SerializeField] private RectTransform videoTakeButtonRoot;

    [Space] [SerializeField] private Text decorCost;

    [SerializeField] private Image icon;

    private AvailableDecor CurrentData;

    private bool isVideoDecor;
    private bool bought;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnNewDecorUnlocked(CarDecorType type, string decorName)
    {
    }

    public void SetData(AvailableDecor data, bool videoDecor)
    {
    }

    public void CheckLose()
    {
    }

    public void DisplayRootData(bool display)
    {
    }

    public void OnDecorBuyClick()
    {
    }

    public void OnDecorVideoUnlock()
    {
    }
}
