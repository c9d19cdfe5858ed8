using UnityEngine;
using System;
using DG.Tweening;

// Class that manage cursor aka circle on screen that touch is applied to.
public class CursorManager: MonoBehaviourSingleton<CursorManager>
{
    // Circle RectTransform.
    [SerializeField] RectTransform cursor;

    // Triangle was at end of cirlce.
    [SerializeField] RectTransform pointer;

    // Speed of cursor.
    [SerializeField] float cursorSmoothSpeed = 0.05f;

    // Mask of base creation.
    private int BaseMask;

    // Mask of cars creation.
    private int CarsMask;

    // Flag that shows if cursor is playing from now or is it sleeping.
    private bool isCursorEnabled = false;

    public bool IsCursorEnabled
    {
        get
        {
            return isCursorEnabled;
        }
        set
        {
            isCursorEnabled = value;
        }
    }

    void Awake()
    {
        // Setups for cursor.
        BaseMask = LayerMask.GetMask("Base");
        CarsMask = LayerMask.GetMask("Car");
    }

    public void EnableCursor(bool enable)
    {
        pointer.gameObject.SetActive(enable);
        cursor.gameObject.SetActive(enable);
    }

    // Start swipe and set mark to follow.
    public void SwipeStart(bool start)
    {
        IsCursorEnabled = start;
        EnableCursor(start);
    }

    // Bounce cursor to make feedback that you shooted.
    public void BounceCursorOnShoot()
    {
        cursor.DOScale(1.5f, 0.1f).OnComplete(() => { cursor.DOScale(1, 0.1f); });
    }

    // Update cursor position.
    public void UpdateCursorPosition(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        // The cast starts at the picked object, or else at the touch projected to half the far
        // clip distance. Its radius is cursorSmoothSpeed, and it runs 100 units along +Z against
        // the Car layer only.
        RaycastHit[] hits = Physics.SphereCastAll(gesture.pickedObject != null 
                                                    ? gesture.pickedObject.transform.position 
                                                    : Camera.main.ScreenToWorldPoint(gesture.position.WithZ<Vector3>(Camera.main.farClipPlane * 0.5f)),
                                                  cursorSmoothSpeed,
                                                  Vector3.forward,
                                                  100f,
                                                  CarsMask);

        // SphereCastAll gives no order, so the hits are sorted nearest first and hits[0] is the
        // closest car.
        Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));

        Vector3 hitPosition = Vector3.zero;

        if (hits.Length > 0)
        {
            cursor.gameObject.SetActive(true);
            pointer.gameObject.SetActive(true);

            hitPosition = ClosestPointInsideCollider(hits[0]);
            Vector2 fromPoint = ConvertScreenToLocalRectPos(gesture.position);
            Vector2 hitPoint = ConvertScreenToLocalRectPos(Camera.main.WorldToScreenPoint(hitPosition));

            // MoveTowards moves the cursor at most cursorSmoothSpeed local units per call, so it
            // glides toward the hit.
            cursor.localPosition = Vector2.MoveTowards(cursor.localPosition, hitPoint, cursorSmoothSpeed);
            pointer.localPosition = cursor.localPosition;
            Vector2 touchDelta = cursor.localPosition - (Vector3)fromPoint;
            var targetRot = Quaternion.Euler(0, 0, Mathf.Atan2(touchDelta.y, touchDelta.x) * Mathf.Rad2Deg);
            // With t = 1 Lerp returns targetRot, so the pointer snaps at once.
            pointer.localRotation = Quaternion.Lerp(pointer.localRotation, targetRot, 1f);
        }
        else
        {
            cursor.gameObject.SetActive(false);
            pointer.gameObject.SetActive(false);
        }
    }

    // Get closest point of collider of car to ray.
    Vector3 ClosestPointInsideCollider(RaycastHit hit)
    {
        Vector3 point = hit.collider.ClosestPointOnBounds(hit.point);

        // The point is flattened onto the z = 0 plane.
        point.z = 0;

        return point;
    }

    // Convert screen pos to cursor pos.
    Vector2 ConvertScreenToLocalRectPos(Vector3 screenPoint)
    {
        Vector3 p = Camera.main.ScreenToWorldPoint(screenPoint.WithZ<Vector3>(Camera.main.farClipPlane * 0.5f));

        p = transform.InverseTransformPoint(p);
        // The local XZ plane maps onto the cursor's 2D position, with z used as y.
        p.y = 0;

        return new Vector2(p.x, p.z);
    }
}
