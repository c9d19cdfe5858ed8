/*
 * Drives the scene camera through a rig of nested transforms. rotateRoot is posed either for a
 * slowed action view or for a rest pose, rotateToTargetRoot is tweened toward per-state configs,
 * and the main camera either looks at a follow target or eases toward rotateToTargetRoot on each
 * UpdateFollowCamera call. Slow motion comes from TimeScaleManager lerping the time scale, and its
 * progress callback drives the rig pose. SetCameraState and a coroutine share the IsCameraFollow
 * flag, which the coroutine clears after a short grace period.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CameraController : MonoBehaviourSingleton<CameraController>
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private Transform rotateRoot;
    [SerializeField] private Transform rotateToTargetRoot;
    [SerializeField] private Transform fakeRotate;

    [SerializeField] private float followPosSpeed;
    [SerializeField] private float followRotateSpeed;
    
    [SerializeField] private float nextCarDelaySlowMo;
    [SerializeField] private float nextCarDelay;
    
    [Space]
    [SerializeField] private float slowMoDownTime;
    [SerializeField] private AnimationCurve slowMoDownCurve;
    [SerializeField] private float slowMoUpTime;
    [SerializeField] private AnimationCurve slowMoUpCurve;

    [Space]
    [SerializeField] private float rotateAndPosTimer;
    
    [SerializeField] private Vector3 cameraPosOffset;
    [SerializeField] private AnimationCurve posCurve;
    
    [SerializeField] private Vector3 cameraRotateOffset;
    [SerializeField] private AnimationCurve rotateCurve;
    
    [Space]
    [SerializeField] private List<CameraStateConfig> _cameraStateConfigs;

    [Space]
    [SerializeField] private float hitOffset;
    [SerializeField] private float hitOffsetTime;
    [SerializeField] private AnimationCurve hitOffsetCurve;
    
    /// <summary>
    /// Flipped by UpdateActionCamera, so repeated calls alternate between entering and leaving the
    /// action view.
    /// </summary>
    private bool ActionCameraEnabled;
    public float NextCarDelaySlowMo => nextCarDelaySlowMo;
    public float NextCarDelay => nextCarDelay;

    public Camera MainCamera => mainCamera;

    
    private float followMp = 0.5f;
    private Coroutine stopFollowCoroutine;
    private float stopFollowTimer;
    private bool IsCameraFollow { get; set; }
    public Transform FollowTarget { get; set; }

    private void Awake()
    {
        ResetCameraPosition();
    }
    
    private void Start()
    {
        UpdateActionCamera();
    }

    [ContextMenu("UpdateActionCamera")]
    public void UpdateActionCamera()
    {
        if (ActionCameraEnabled)
        {
            // When the action view is already on, this call leaves it instead, easing time back to
            // normal speed.
            EndActionCamera(true);
            return;
        }
        ActionCameraEnabled = true;
        
        // The time scale eases to 0.25 over slowMoDownTime. Each callback lerps from the rig's
        // current pose rather than its starting pose, so the motion compounds. It lands exactly on
        // the target only when the curve evaluates to 1.
        TimeScaleManager.Instance.LerpTimeScale(0.25f, slowMoDownTime, slowMoDownCurve, (val) =>
        {
            var rotate = Vector3.Lerp(rotateRoot.localEulerAngles, new Vector3(-7.4f, 45.75f, 89.3f), rotateCurve.Evaluate(val));
            var pos = Vector3.Lerp(rotateRoot.localPosition, new Vector3(-0.63f, 0.81f, 7.6f), posCurve.Evaluate(val));
            rotateRoot.localEulerAngles = rotate;
            rotateRoot.localPosition = pos;
        });
    }

    [ContextMenu("ResetCameraPosition")]
    public void ResetCameraPosition()
    {
        // This must match the rest pose used in EndActionCamera, or leaving the action view would
        // drift from the reset position.
        rotateRoot.localEulerAngles = new Vector3(0, 0, 1.5f);
        rotateRoot.localPosition = new Vector3(-0.94f, 0, 5.4f);
    }

    private void EndActionCamera(bool slowmo)
    {
        ActionCameraEnabled = false;

        // Shared by both branches. Passing 1f snaps the rig to the rest pose when the curves
        // evaluate to 1 at 1.
        void UpdateAction(float val)
        {
            var rotate = Vector3.Lerp(rotateRoot.localEulerAngles, new Vector3(0, 0, 1.5f), rotateCurve.Evaluate(val));
            var pos = Vector3.Lerp(rotateRoot.localPosition, new Vector3(-0.94f, 0, 5.4f), posCurve.Evaluate(val));
            rotateRoot.localEulerAngles = rotate;
            rotateRoot.localPosition = pos;
        }

        if (slowmo)
        {
            TimeScaleManager.Instance.LerpTimeScale(1f, slowMoUpTime, slowMoUpCurve, (val) =>
            {
                UpdateAction(val);
            });   
        }
        else
        {
            UpdateAction(1f);
        }
    }

    public void OnGarageOpened(bool opened)
    {
        // Opening the garage during the action view goes through the toggle, which ends it with a
        // slow-motion recovery.
        if(opened && ActionCameraEnabled)
            UpdateActionCamera();
    }

    public bool IsVisibleToCamera(Transform trans)
    {
        var vPos = mainCamera.WorldToViewportPoint(trans.position);
        // The bounds include margins. For example, viewport (1.2, 0.5, 10) counts as visible,
        // while anything below the screen bottom or behind the camera (z ≤ 0) does not.
        if (vPos.x <= 1.3f && vPos.x >= -0.3f && vPos.y <= 1.5f && vPos.y >= 0f && vPos.z > 0f)
        {
            return true;
        }
        return false;
    }

    public void SlowMoCamera()
    {
        ActionCameraEnabled = false;
        SetCameraState(CameraState.MoveToObject);

        DOVirtual.DelayedCall(slowMoDownTime + nextCarDelaySlowMo, () =>
        {
            // Setting the flag to true before the call makes UpdateActionCamera take its ending
            // branch. That eases time back to 1 and returns the rig to rest.
            ActionCameraEnabled = true;   
            UpdateActionCamera();
        });

        // Fires after the slow-up period and snaps the rig to the rest pose without touching the
        // time scale.
        DOVirtual.DelayedCall(slowMoDownTime + nextCarDelaySlowMo + slowMoUpTime, () =>
        {
            EndActionCamera(false);
        });
    }

    public void HitPlayerCar(bool counter)
    {
        // Completing any running shake first keeps shakes from stacking on a displaced position.
        // The shake then uses vibrato 10, zero randomness and fade-out.
        mainCamera.transform.DOComplete();
        mainCamera.transform.DOShakePosition(hitOffsetTime, hitOffset, 10, 0, false, true);
    }
    

    public void SetCameraState(CameraState type, bool force = false)
    {
        // A config for the requested state must exist in the list, because its fields are read
        // unconditionally below.
        var cameraConfig = _cameraStateConfigs.Find(x => x.type == type);
        if (type == CameraState.Follow)
        {
            IsCameraFollow = true;
            if (stopFollowCoroutine != null)
            {
                StopCoroutine(stopFollowCoroutine);
            }
            // Any previous grace coroutine is stopped and the timer is re-armed, so only one
            // StopFollow instance runs.
            stopFollowTimer = 0.1f;
            stopFollowCoroutine = StartCoroutine(StopFollow());
        }
        else
        {
            IsCameraFollow = false;
        }
        // With force set, a zero duration makes the rig jump to the config instead of easing.
        var duration = force ? 0 : cameraConfig.transitionSpeed;
        rotateToTargetRoot.DOLocalMove(cameraConfig.posOuput, duration).SetEase(cameraConfig.posEase);
        rotateToTargetRoot.DOLocalRotate(cameraConfig.rotateInput, duration).SetEase(cameraConfig.rotateEase);
        mainCamera.DOFieldOfView(cameraConfig.fovOuput, duration).SetEase(cameraConfig.fovEase);
        
        followMp = cameraConfig.followMp;
    }

    public void SetCameraFollow(bool follow)
    {
        IsCameraFollow = follow;
    }

    private IEnumerator StopFollow()
    {
        // The loop ends only after IsCameraFollow has stayed false for about 0.1 seconds of scaled
        // time. Any frame where the flag is true refills the timer.
        while (stopFollowTimer > 0)
        {
            if (IsCameraFollow)
            {
                stopFollowTimer = 0.1f;
            }
            else
            {
                stopFollowTimer -= Time.deltaTime;
            }
            yield return null;
        }
        
        IsCameraFollow = false;
    }
    
    public void UpdateFollowCamera(Transform follower, float runnerSpeedEvaluate)
    {
        var cameraConfig = _cameraStateConfigs.Find(x => x.type == CameraState.Follow);

        if (IsCameraFollow)
        {
            // The rig root is reset to the follow position with identity rotation on every call,
            // so only the camera itself rotates.
            rotateRoot.transform.localPosition = cameraConfig.posOuput;
            rotateRoot.transform.rotation = Quaternion.identity;
            
            // ROTATE

            var dir = follower.localPosition - rotateRoot.transform.localPosition;
            // fakeRotate serves as scratch space for the look rotation that the camera then eases
            // toward.
            fakeRotate.transform.rotation = Quaternion.LookRotation(dir, mainCamera.transform.up);
            // Multiplying the speed by deltaTime makes the smoothing frame-rate dependent. A
            // factor of 1 or more jumps straight to the target.
            mainCamera.transform.rotation = Quaternion.Lerp(mainCamera.transform.rotation, fakeRotate.transform.rotation, Time.deltaTime * followRotateSpeed); 
            Debug.Log($"[CAMERA_DISTANCE]_[{dir.z}]_[DEVICE]_[{Settings.Platform}]");
        }
        else
        {
            // Outside follow mode, the camera eases at twice the follow speed toward the pose that
            // SetCameraState tweened into rotateToTargetRoot.
            var lerpSpeed = Time.deltaTime * followRotateSpeed * 2;
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, rotateToTargetRoot.transform.localPosition, lerpSpeed);
            mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, rotateToTargetRoot.transform.localRotation, lerpSpeed);
        }
    }
}
