using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

// Character socket that shoots bullets.
public class CharacterSocketGun : CharacterSocketBase
{
    // Transform used to place spawned bullets.
    [SerializeField] private Transform fakeGun;

    // Points where we spawn bullet.
    [SerializeField] private List<Transform> shootPoses;

    // Copy of bullets.
    [SerializeField] private BulletBase _bulletLink;

    // Pool of bullets.
    private Stack<BulletBase> _bulletsPool;

    private int currentShotIndex = 0;
    private float shootCd = 0;
    private float shootCdTimer = 0;
    private Coroutine shootCoroutine;
    bool isFirstShot = true;
    bool isFollowing = true;

    void Update()
    {
        if (isFollowing)
        {
            // Get next position of car.
            var nextPos = GameController.Instance.CarTakera.GetNextCarPos(targetCar, 1);

            // Get direction to rotate gun.
            var direction = (nextPos - transform.position).normalized;

            // Rotate gun to direction.
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }

    public override void OnCarCreated(CarViewBase view, CarDriverBase socketChar)
    {
        base.OnCarCreated(view, socketChar);

        // Get lenght of road and length of character.
        float roadLength = GameController.Instance.CarTakera.TimingDistance;
        // shootCd below is ceil(TimingDistance / OffsetBtwChars) / 45 seconds. For example, 90 / 2
        // gives 45 spaces and one shot per second, while 100 / 3 rounds up to 34 spaces, about
        // 0.76 s.
        float charLength = GameController.Instance.CarTakera.OffsetBtwChars;

        // Get amount of checking spaces.
        int entitiesCount = Mathf.CeilToInt(roadLength / charLength);

        // Convert amount of checking spaces to shoot cd.
        shootCd = entitiesCount / 45f;

        // When the death animation ends, CleanCarView destroys the pooled bullets and this
        // component.
        view.OnDeathAnimationComplete += () => { CleanCarView(); };

        StartBehaviour();
    }

    public override void CleanCarView()
    {
        base.CleanCarView();

        // Stop shoot coroutine.
        StopShootCoroutine();

        // Clean all bullets.
        while (_bulletsPool.Count > 0)
        {
            Destroy(_bulletsPool.Pop().gameObject);
        }

        Destroy(this);
    }

    public override void StartBehaviour()
    {
        base.StartBehaviour();
        // The pool exists only after StartBehaviour has run, and StartBullet and CleanCarView both
        // read it.
        _bulletsPool = new Stack<BulletBase>();

        // Start shooting.
        isFollowing = true;
        // StartShootCoroutine stops any running timer first, so only one timer ever fires bullets.
        StartShootCoroutine();
    }

    public override void StopBehaviour()
    {
        base.StopBehaviour();
        
        // Stop shooting.
        StopShootCoroutine();
    }

    public override void OnPlayedDead()
    {
        base.OnPlayedDead();

        StopBehaviour();
    }

    Transform GetNextShootPose()
    {
        // Next position index.
        int posIndex = currentShotIndex;

        // Go deep in shoot position list.
        currentShotIndex++;

        // Check index is in bounds.
        if (currentShotIndex >= shootPoses.Count)
        {
            // posIndex is taken before the increment, so poses are used round-robin starting at
            // index 0.
            currentShotIndex = 0;
        }

        // Return shooting pos by index.
        return shootPoses[posIndex];
    }

    void StopShootCoroutine()
    {
        // Stop shooting coroutine.
        if (shootCoroutine != null)
        {
            StopCoroutine(shootCoroutine);
            // Clearing the handle makes later stop calls do nothing.
            shootCoroutine = null;
        }
    }

    void StartShootCoroutine()
    {
        // Stop running coroutine first.
        StopShootCoroutine();

        shootCoroutine = StartCoroutine(ShootCdTimer());
    }

    private IEnumerator ShootCdTimer()
    {
        while (true)
        {
            // Yielding first means even the forced first shot comes on the next frame, not inside
            // StartBehaviour.
            yield return null;

            // Increase shoot cd.
            shootCdTimer += Time.deltaTime;

            // Check shoot cd.
            if (shootCdTimer >= shootCd || isFirstShot)
            {
                // isFirstShot is only ever set true at field init, so only the very first shot
                // skips the cooldown. A restart waits shootCd.
                if (isFirstShot)
                    isFirstShot = false;

                // Fire bullet.
                StartBullet(GetNextShootPose().position);

                // Clean timer.
                shootCdTimer = 0;
            }
        }
    }

    private void StartBullet(Vector3 nextPos)
    {
        // No bullet is fired while the player is dead, even if the timer is still running.
        if (IsPlayedDead)
            return;

        var bullet = _bulletsPool.Count == 0 ? Instantiate(_bulletLink) : _bulletsPool.Pop();
        bullet.gameObject.SetActive(true);

        // The spawn point gets a random offset inside a small box in front of the gun.
        fakeGun.localPosition = new Vector3(UnityEngine.Random.Range(-0.74f, 0.95f), UnityEngine.Random.Range(-0.51f, -0.34f), UnityEngine.Random.Range(1.7f, 2.02f));

        var bulletTransform = bullet.transform;
        bulletTransform.position = fakeGun.position;
        bulletTransform.rotation = fakeGun.rotation;
        // One jump of height 1 lasting 0.5 to 0.6 s.
        bulletTransform.DOLocalJump(nextPos, 1, 1, 0.5f + UnityEngine.Random.value * 0.1f).OnComplete(delegate {
            // Clear target car reference
            var targetPlayer = bullet.GetOwnerPlayer();
            if (targetPlayer != null)
            {
                targetPlayer.ClearOwner(bullet);
            }

            bullet.gameObject.SetActive(false);
            // Unity's overloaded == makes this test false once the component is destroyed. The
            // bullet is then destroyed instead of being pushed into a pool that is gone.
            if (this != null)
                _bulletsPool.Push(bullet);
            else
                Destroy(bullet.gameObject);
        });
    }
}
