/*
 * Flies a pooled bullet straight along its up axis at a constant speed each frame until its flight
 * time runs out, Break is set, or it leaves the screen. OnCreateFromPool turns it toward a world
 * point flattened onto the ground plane and hands the final position to a completion callback.
 * Starter and StartAim fly with unlimited time and hand the bullet back through the pool callback
 * stored by Init. Ending a flight stops the coroutine and hides the first child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletBase : BaseMonoBehaviour
{
    private float currentTimer;
    private float flyTime;
    private Coroutine lifeTimeCoroutine;
    private Action<BulletBase> returnToPool;
    private Transform target;
    private CarViewBase owner;

    public bool Break { get; set; }
    public Transform Transform => CachedTransform;

    /// <summary>
    /// Break is reset first so a flag left from an earlier flight does not end this one at once.
    /// Each step waits a frame, then moves BulletFlySpeed times deltaTime along up. The screen
    /// check counts the edges as outside, so a screen x of exactly 0 ends the flight.
    /// </summary>
    private IEnumerator LifeCoroutine(Action<Vector3> completeAction)
    {
        currentTimer = 0f;
        var wPos = Vector3.zero;
        Break = false;
        do
        {
            yield return _Yield.None;
            Transform.position += Transform.up * GameConstants.BulletFlySpeed * Time.deltaTime;
            currentTimer += Time.deltaTime;
            wPos = Transform.position;
            var screenPos = Camera.main.WorldToScreenPoint(wPos);
            if (screenPos.x <= 0f || screenPos.x >= Screen.width ||
                screenPos.y <= 0f || screenPos.y >= Screen.height)
            {
                break;
            }
        } while (currentTimer < flyTime && Break == false);
        
        
        // The visual is hidden before completeAction gets the last world position.
        OnMoveToPool();
        completeAction?.Invoke(wPos);
    }

    public void OnCreateFromPool(Action<Vector3> onComplete, Vector3 toWorldPos, float flyTimer)
    {
        Transform.GetChild(0).gameObject.SetActive(true);
        
        var pos = Transform.position;
        pos = new Vector3(pos.x, 0f, pos.z);
        var toWorldPos2D = new Vector2(toWorldPos.x, toWorldPos.z);
        var from2D = new Vector2(pos.x, pos.z);
        var diff = toWorldPos2D - from2D;
        var normalized = diff.normalized;
        var dist = diff.magnitude;
        flyTime = flyTimer;

        // The look point works out to (toWorldPos.x, 0, toWorldPos.z), e.g. from (1, 2, 1) toward
        // (4, 5, 5): diff (3, 4), dist 5, giving (1, 0, 1) + (0.6, 0, 0.8) * 5 = (4, 0, 5). LookAt
        // turns the forward axis toward it.
        Transform.LookAt(pos + new Vector3(normalized.x, 0f, normalized.y) * dist);
        lifeTimeCoroutine = StartCoroutine(LifeCoroutine(onComplete));

    }

    public void Init(Action<BulletBase> onReturn)
    {
        returnToPool = onReturn;
    }

    /// <summary>
    /// flyTime is set to float.MaxValue, so only leaving the screen or Break ends the flight; the
    /// bullet then goes back through the callback stored by Init, and nothing is returned if Init
    /// was never called.
    /// </summary>
    public void Starter()
    {
        gameObject.SetActive(true);
        Transform.GetChild(0).gameObject.SetActive(true);
        flyTime = float.MaxValue;
        lifeTimeCoroutine = StartCoroutine(LifeCoroutine(p => returnToPool?.Invoke(this)));
    }

    /// <summary>
    /// Places the bullet at from and points its up axis toward to, which is the axis LifeCoroutine
    /// moves along.
    /// </summary>
    public void StartAim(Vector3 from, Vector3 to)
    {
        Transform.position = from;
        Transform.up = to - from;
        Starter();
    }

    /// <summary>
    /// Returns this so calls can be chained, as with SetDirection.
    /// </summary>
    public BulletBase SetTarget(Transform newTarget)
    {
        target = newTarget;
        return this;
    }

    public BulletBase SetDirection(Vector3 direction)
    {
        Transform.up = direction;
        return this;
    }

    public void ClaimBullet(CarViewBase carView)
    {
        owner = carView;
    }

    public CarViewBase GetOwnerPlayer()
    {
        return owner;
    }

    private void OnMoveToPool()
    {
        StopCoroutine(lifeTimeCoroutine);
        Transform.GetChild(0).gameObject.SetActive(false);
    }
}
