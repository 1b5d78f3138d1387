/*
 * Drives a singleton camera rig that follows a target Transform. The public distance, angle_x,
 * heightOffset and widthOffset are goals. Each LateUpdate, Apply moves private smoothed copies
 * toward them and sets the rig's scale, pitch and position. Modes preset the goals through
 * InitValue, and Update switches between Default and Zoom from the scroll wheel or a two-finger
 * pinch, except in Fixed mode. Init must supply a target before anything moves; once the target is
 * gone, the component disables itself until Init runs again.
 */
using UnityEngine;
using DataProperty;

public class ZooGameCamera : Singleton<ZooGameCamera> {
    public float distance = 7f;
    public float angle_x = 3f;
    public float heightOffset = .5f;

    private float mDistance = 7f;
    private float mAngle_x = 3f;
    private float mHeightOffset = 0.5f;
    public float smooth = 3;

    public bool cameraAcive = true;

    public enum CameraMode {
        Default = 0,
        Sub = 1,
        Zoom = 2,
        Fixed = 3,
    }

    /// <summary>
    /// Setting the mode only changes the goals; the rig eases toward them over the following
    /// frames.
    /// </summary>
    public CameraMode cameraMode {
        get {
            return mCurCameraMode;
        }
        set {
            InitValue(value);
        }
    }

    /// <summary>
    /// Gives the preset distance per mode, which ShakeCamera reads to restore distance; values
    /// outside the enum give 0.
    /// </summary>
    public float this[CameraMode _mode] {
        get {
            if (_mode == CameraMode.Default) {
                return CFG.CameraDistance;
            } else if (_mode == CameraMode.Sub) {
                return 8.82f;
            } else if (_mode == CameraMode.Zoom) {
                return 18f;
            } else if (_mode == CameraMode.Fixed) {
                return CFG.CameraDistance;
            }
            return 0.0f;
        }
    }

    public float widthOffset = 0;
    private float mWidthOffset;
    private Transform mTargetTransform;

    public Camera mainCamera;
    public Camera effectCamera;
    public GameObject opaEffect;
    private Vector3 targetPosition;
    private bool hasInit;

    ///摄像机目前的模式
    CameraMode mCurCameraMode;

    FastMobileBloom bloomFilter;

    /// <summary>
    /// Copies the distance, pitch and height goals into the smoothed values, so the rig starts in
    /// place instead of easing from old values. Yaw is set to 135 degrees here and nothing else
    /// changes it.
    /// </summary>
    public void Init(Transform _target, CameraMode mode = CameraMode.Default) {
        InitValue(mode);
        mDistance = distance;
        mAngle_x = angle_x;
        mHeightOffset = heightOffset;
        mTargetTransform = _target;

        targetPosition = (mTargetTransform.position + Vector3.up * heightOffset);
        transform.position = targetPosition;

        transform.eulerAngles = new Vector3(mAngle_x, 135, 0);
        Apply();

        hasInit = true;
        enabled = true;
    }

    /// <summary>
    /// Only Fixed writes widthOffset; the other modes keep whatever width offset was last set.
    /// </summary>
    void InitValue(CameraMode _mode) {
        if (_mode == CameraMode.Default) {
            distance = CFG.CameraDistance;
            angle_x = 36;
            heightOffset = .5f;
        } else if (_mode == CameraMode.Sub) {
            distance = 8.82f;
            angle_x = 10;
            heightOffset = .5f;
        } else if (_mode == CameraMode.Zoom) {
            distance = 18f;
            angle_x = 25f;
            heightOffset = .5f;
        } else if (_mode == CameraMode.Fixed) {
            distance = 23.6f;
            angle_x = 15.79f;
            heightOffset = -1.5f;
            widthOffset = -0.3f;
        }
        mCurCameraMode = _mode;
    }

    void Start() {
        // Stops the screen from dimming, sizes the overlay, keeps the rig across scene loads and
        // caches the bloom component that RefreshBloomFilter uses.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        UpdateOpaSize();
        DontDestroyOnLoad(this);
        bloomFilter = mainCamera.GetComponent<FastMobileBloom>();
    }

    public void UpdateOpaSize() {
        // Overlay width scales with the aspect ratio over 16:9: 1920×1080 gives 1.0, and 2340×1080
        // gives about 1.22.
        float per = (float)Screen.width / (float)Screen.height / (16f / 9f);
        opaEffect.transform.localScale = new Vector3(per, 1, 1);
    }

    void Update() {
        // Fixed mode ignores zoom input and skips the lost-target check here, which LateUpdate
        // still makes.
        if (mCurCameraMode == CameraMode.Fixed) {
            return;
        }

        if (hasInit == false || mTargetTransform == null) {
            hasInit = false;
            enabled = false;
            return;
        }

        // Scrolling up selects Default and scrolling down selects Zoom.
        if (Input.GetAxis("Mouse ScrollWheel") != 0) {
            if (Input.GetAxis("Mouse ScrollWheel") > 0) {
                InitValue(CameraMode.Default);
            } else if (Input.GetAxis("Mouse ScrollWheel") < 0) {
                InitValue(CameraMode.Zoom);
            }
        }
        if (Input.touchCount == 2) {
            Touch Finger1 = Input.GetTouch(0);
            Touch Finger2 = Input.GetTouch(1);
            Vector2 finger1BeforePos = Finger1.position - Finger1.deltaPosition;
            Vector2 finger2BeforePos = Finger2.position - Finger2.deltaPosition;
            float newDis, oldDis;
            // Both distances are squared, so the 1.05 and 0.95 thresholds mean roughly a 2.5%
            // change in finger gap per frame. Spreading selects Zoom and pinching selects Default.
            newDis = (Finger1.position - Finger2.position).sqrMagnitude;
            oldDis = (finger1BeforePos - finger2BeforePos).sqrMagnitude;
            if (newDis / oldDis > 1.05f) {   //张开
                InitValue(CameraMode.Zoom);
            } else if (newDis / oldDis < 0.95f) {    //捏合
                InitValue(CameraMode.Default);
            }
        }
    }

    void LateUpdate() {
        if (hasInit == false || mTargetTransform == null) {
            hasInit = false;
            enabled = false;
            return;
        }
        // Runs after Update, so this frame's mode changes and target movement are applied. The
        // smoothed distance is also published to shaders.
        Apply();
        Shader.SetGlobalFloat("_CameraDistance", mDistance);
    }

    void Apply() {
        // Fraction of the gap closed this frame: at 60 fps with smooth 3 it is about 0.05, so each
        // value covers roughly 5% of its remaining gap. LerpAngle clamps it to 1.
        float deltaTime = (Time.deltaTime * smooth);
        mDistance = Mathf.LerpAngle(mDistance, distance, deltaTime);
        // Distance is applied as the rig's uniform scale, so anything parented to it at local z
        // -0.5 ends up 0.5 × distance away, e.g. 9 units at the Zoom preset of 18.
        transform.localScale = Vector3.one * mDistance;

        mAngle_x = Mathf.LerpAngle(mAngle_x, angle_x, deltaTime);
        Vector3 mRotation = transform.localRotation.eulerAngles;
        mRotation.x = mAngle_x;
        transform.localRotation = Quaternion.Euler(mRotation);

        mHeightOffset = Mathf.LerpAngle(mHeightOffset, heightOffset, deltaTime);

        mWidthOffset = Mathf.LerpAngle(mWidthOffset, widthOffset, deltaTime);

        // The width offset goes equally to x and z. With the 135 degree yaw, forward is (0.707, 0,
        // -0.707), so (w, 0, w) is at right angles to it and slides the view sideways.
        targetPosition = mTargetTransform.position + Vector3.up * mHeightOffset +
                         new Vector3(mWidthOffset, 0, mWidthOffset);
        transform.position = targetPosition;
    }

    //设置摄像机的激活状态 + Opa层的激活状态
    public void SetActiveCamaras(bool activeCam) {
        // cameraAcive records the last state set here; both cameras and the overlay switch
        // together.
        cameraAcive = activeCam;
        mainCamera.enabled = activeCam;
        effectCamera.enabled = activeCam;
        opaEffect.SetActive(activeCam);
    }

    /// <summary>
    /// Lifts the main camera 1000 local units up, scaled by its parent, or puts it back at (0, 0,
    /// -0.5), the same position RecoverCameraInfo restores.
    /// </summary>
    public void MoveMainCamera(bool move = false) {
        if (move) {
            mainCamera.transform.localPosition = new Vector3(0, 1000, -.5f);
        } else {
            mainCamera.transform.localPosition = new Vector3(0, 0, -.5f);
        }
    }

    public void RefreshBloomFilter(string sceneName) {
        // Looks up a row by scene name and falls back to the row named default. Start must have
        // run so that bloomFilter is set.
        Data filterData = DataProperty.DataListManager.inst.GetData("SceneBloomFilterCfg", sceneName);
        if(filterData == null) {
            filterData = DataProperty.DataListManager.inst.GetData("SceneBloomFilterCfg", "default");
        }
        float threshhold = filterData.GetFloat("Threshhold");
        float intensity = filterData.GetFloat("Intensity");
        float blurSize = filterData.GetFloat("BlurSize");
        int blurIterations = filterData.GetInt("BlurIterations");

        bloomFilter.threshhold = threshhold;
        bloomFilter.intensity = intensity;
        bloomFilter.blurSize = blurSize;
        bloomFilter.blurIterations = blurIterations;
    }
}
