/*
 * Turns EasyTouch gestures into game input events. Handlers are attached in OnEnable and detached
 * in OnDisable. First-finger swipes raise OnMoveStarted, a second-finger touch start raises
 * OnShootActivated(true) and its lift or cancel raises OnShootActivated(false), while a
 * first-finger tap sets ShootPressed at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class PlayerInputManager : MonoBehaviourSingleton<PlayerInputManager>
{
    public static event Action<bool> OnShootActivated;
    public static event Action OnMoveStarted;

    private bool shootPressed = false;
    public bool ShootPressed
    {
        get { return shootPressed; }
        private set { shootPressed = value; }
    }

    private Coroutine shootPressCoroutine;
    /// <summary>
    /// Waiting for the end of frame means code reading ShootPressed earlier in the same frame still
    /// sees the old value.
    /// </summary>
    IEnumerator ShootPress()
    {
        yield return new WaitForEndOfFrame();
        ShootPressed = true;
    }

    private bool isShooting = false;
    private bool IsShooting
    {
        get { return isShooting; }
        set { isShooting = value; }
    }

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart2Fingers += On_SwipeStart;
         EasyTouch.On_Swipe2Fingers += On_Swipe;
         // On_Swipe handles both one- and two-finger swipes but acts only for finger index 0.
         EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_TouchUp2Fingers += On_SwipeEnd;

        EasyTouch.On_SimpleTap += OnSimpleTap;

         // A cancelled two-finger touch ends shooting the same way as lifting the fingers.
         EasyTouch.On_Cancel2Fingers += On_SwipeEnd;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart2Fingers -= On_SwipeStart;
        EasyTouch.On_Swipe2Fingers -= On_Swipe;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_TouchUp2Fingers -= On_SwipeEnd;

        EasyTouch.On_SimpleTap -= OnSimpleTap;

        EasyTouch.On_Cancel2Fingers -= On_SwipeEnd;

    }

    void OnSimpleTap(Gesture gesture)
    {
        if (gesture.fingerIndex == 0)
        {
            // While a coroutine handle is stored, a tap stops it instead of starting a new one;
            // the handle stays assigned afterwards.
            if (shootPressCoroutine != null)
                StopCoroutine(shootPressCoroutine);

            else
            {
                shootPressCoroutine = StartCoroutine(ShootPress());
            }
        }
    }

    private void On_Swipe(Gesture gesture)
    {
        if (gesture.fingerIndex != 0)
            return;

        OnMoveStarted?.Invoke();

    }

    private void On_SwipeStart(Gesture gesture)
    {
        if (gesture.fingerIndex != 1)
            return;

        IsShooting = true;
        OnShootActivated?.Invoke(true);
    }

    private void On_SwipeEnd(Gesture gesture)
    {
        if (gesture.fingerIndex != 1)
            return;

        IsShooting = false;
        OnShootActivated?.Invoke(false);
    }
}
