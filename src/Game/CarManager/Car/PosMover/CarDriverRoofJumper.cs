/*
 * A car driver that can leap off the car's roof and destroys itself when its body touches the
 * Player, CarTarget or Shield layers. Jump detaches it from its parent, tweens it along a path
 * built from the xMove and yMove curve keys while a spear swings, and starts the Unparent
 * coroutine, which polls for contact every frame. DropDriver and DropDriverBlow store the current
 * parent in jumpRoot, and OnCleanDriver stops the polling and reattaches the driver there.
 */
using UnityEngine;
using System.Collections;

public class CarDriverRoofJumper : CarDriverBase
{
    [SerializeField]
    private Transform spearRoot;
    [SerializeField]
    private Transform blowFxRoot;
    [SerializeField]
    private AnimationCurve xMove;
    [SerializeField]
    private AnimationCurve yMove;
    private int playerMask;

    private Coroutine unParentCoroutine;

    private Transform jumpRoot;

    [SerializeField]
    private Collider2D bodyCollider;

    protected override void Start()
    {
        base.Start();
        // Bit mask for the Player layer; Unparent reads it, so Jump relies on Start having run.
        playerMask = 1 << LayerMask.NameToLayer("Player");
    }

    public override void OnCleanDriver()
    {
        StopUnparent();

        transform.parent = jumpRoot;
        base.OnCleanDriver();
        // Undoes the tilt that DropDriverBlow gave the blow effect.
        blowFxRoot.up = Vector3.up;
    }

    public override void DropDriver(DriverDropType type)
    {
        jumpRoot = transform.parent;
        base.DropDriver(type);

    }

    public override void DropDriverBlow(Vector3 blowPosition, float force = 10)
    {
        jumpRoot = transform.parent;
        base.DropDriverBlow(blowPosition, force);


        blowFxRoot.up = blowPosition - transform.position;
    }
    
    public void Jump()
    {
        transform.parent = null;

        unParentCoroutine = StartCoroutine(Unparent());

        // Path points come from raw curve keys rather than evaluated curves, so xMove needs at
        // least three keys and yMove at least two. The body moves to start1 over 0.4 s, then two
        // tweens on the same object both begin at 0.4 s: one toward start2 (0.4 s, linear) and one
        // toward end (0.6 s, ease-in).
        float startX1 = transform.position.x + xMove.keys[1].value * 0.5f;
        float startX2 = transform.position.x + xMove.keys[1].value;
        float endX = transform.position.x + xMove.keys[1].time + xMove.keys[2].value;

        float startY = transform.position.y + yMove.keys[0].value;
        float endY = transform.position.y + yMove.keys[1].time + yMove.keys[1].value;

        Vector3 start1 = new Vector3(startX1, startY);
        Vector3 start2 = new Vector3(startX2, endY);
        Vector3 end = new Vector3(endX, endY);
        LeanTween.move(gameObject, start1, 0.4f)
            .setEase(LeanTweenType.easeOutCubic);
        spearRoot.localPosition = Vector3.zero;
        spearRoot.rotation = Quaternion.Euler(2.288f, 90, 180);
        // Existing spear tweens are cancelled before the spear is reset and swung to local (1.88,
        // 1.63), then after 0.4 s to the mirrored point. Once the second body tween starts, the
        // spear flies in world space to end.x at its current height.
        LeanTween.cancel(spearRoot.gameObject);
        LeanTween.moveLocal(spearRoot.gameObject, new Vector3(1.88f, 1.63f), 0.0f)
            .setEase(LeanTweenType.linear);
        LeanTween.moveLocal(spearRoot.gameObject, new Vector3(1.88f, 1.63f), 0.4f)
            .setEase(LeanTweenType.linear);
        LeanTween.moveLocal(spearRoot.gameObject, new Vector3(-1.88f, -1.63f), 0.5f)
            .setEase(LeanTweenType.linear).setDelay(0.4f);

        LeanTween.move(gameObject, start2, 0.4f)
            .setEase(LeanTweenType.linear).setDelay(0.4f).setOnStart( () => 
            {
                Vector3 toSpearTarget = new Vector3(end.x, spearRoot.transform.position.y);
                LeanTween.move(spearRoot.gameObject, toSpearTarget, 0.6f)
                    .setDelay(0.1f).setEase(LeanTweenType.linear);

            });

        LeanTween.move(gameObject, end, 0.6f)
            .setEase(LeanTweenType.easeInSine).setDelay(0.4f);
    }

    private void DestroyDriver()
    {
        Destroy(gameObject);
    }

    private void StopUnparent()
    {
        if (unParentCoroutine != null)
        {
            StopCoroutine(unParentCoroutine);
            unParentCoroutine = null;
        }
    }

    /// <summary>
    /// Enlarges the driver, then each frame casts the body collider 0.25 units to the right against
    /// the Player, CarTarget and Shield layers, into three result slots. The first frame with any
    /// hit destroys the driver and ends the loop; otherwise the loop runs until StopUnparent stops
    /// it.
    /// </summary>
    private IEnumerator Unparent()
    {
        bool hitted = false;
        transform.localScale = Vector3.one * 1.3f;
        RaycastHit2D[] results = new RaycastHit2D[3];
        int targetMask = 1 << LayerMask.NameToLayer("CarTarget");
        int shieldMask = 1 << LayerMask.NameToLayer("Shield");
        int castMask = playerMask | targetMask | shieldMask;
        ContactFilter2D filter
            = new ContactFilter2D()
                .NoFilter();
        filter.SetLayerMask(castMask);
        while (!hitted)
        {
            int hits = bodyCollider.Cast(Vector2.right, filter, results, 0.25f);
            Debug.Log(hits);
            if (hits > 0)
            {
                hitted = true;
                DestroyDriver();
            }
            yield return null;
        }

    }
}
