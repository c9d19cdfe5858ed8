using Dreamteck.Forever;
using UnityEngine;
using System;
using System.Collections;

// Shop placer.
public class DecorShopPlacer : BaseMonoBehaviour
{
    public static event Action<ShopState> OnShopStateChanged;

    // Level segment, which hosts prefab of shop.
    [SerializeField] private LevelSegment _segment;

    // Current shop instance.
    public DecorShop CurrentShop { get; private set; }

    // Current state of shop.
    private ShopState currentShopState;

    // Current state of shop.
    public ShopState CurrentShopState
    {
        get { return currentShopState; }
        set { currentShopState = value; }
    }

    // Coroutine to check shop state.
    Coroutine CheckShopStateCoroutine;

    // Coroutine to check shop segment.
    Coroutine SegmentCheckCoroutine;

    void Start()
    {
    }

    void StopSegmentCheck()
    {
        if (SegmentCheckCoroutine != null)
        {
            StopCoroutine(SegmentCheckCoroutine);
            SegmentCheckCoroutine = null;
        }
    }

    void StopCheckState()
    {
        // Stop coroutine if possible.
        if (CheckShopStateCoroutine != null)
        {
            StopCoroutine(CheckShopStateCoroutine);
            CheckShopStateCoroutine = null;
        }
    }

    // Check segment of shop.
    private IEnumerator SegmentCheck()
    {
        yield return new WaitForEndOfFrame();

        // Update position of shop.
        CurrentShop.transform.localPosition = new Vector3(CurrentShop.transform.localPosition.x, CurrentShop.transform.localPosition.y, GameController.Instance.CarTakera.DetalLenght);

        // Update position of shop.
        CurrentShop.transform.localPosition = new Vector3(CurrentShop.transform.localPosition.x, CurrentShop.transform.localPosition.y, Mathf.Clamp(CurrentShop.transform.localPosition.z - Time.deltaTime, 1, 9999999));

        while (true)
        {
            if (CurrentShopState == ShopState.Ready && CurrentShop != null)
            {
                // Check end segment of shop platform.
                var shopEnd = GameController.Instance.CarTakera.PosOffset - CurrentShop.transform.localPosition.z;

                if (shopEnd >= GameController.Instance.CarTakera.DetalLenght * 2)
                    _segment.Close(_segment);
            }

            yield return null;
        }
    }

    // Check state of shop.
    private IEnumerator CheckState(ShopState nextState)
    {
        // Setup previous state.
        ShopState prevState = ShopState.Empty;

        while (true)
        {
            if (prevState != nextState)
            {
                // Update prev state.
                prevState = nextState;

                // Call for event callback.
                OnShopStateChanged?.Invoke(nextState);

                // Stop check coroutine if shop was removed.
                if (nextState == ShopState.Removed)
                {
                    StopCheckState();
                    StopSegmentCheck();

                    break;
                }
            }

            yield return null;
        }
    }
}
