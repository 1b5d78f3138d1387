/*
 * Shakes the game camera by switching one ZooGameCamera setting between a saved baseline and
 * baseline plus ShakeRange. It switches once every ShakeDelta seconds, for ShakeCnt out-and-back
 * cycles. SaveCameraInfo has to run before Enable is set, because every offset is added to the
 * saved values, which otherwise stay zero. FixedUpdate drives the steps. After the last step it
 * clears its counters, turns itself off and restores the camera through RecoverCameraInfo.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
    private struct M3CamerInfo {
        public float distance;
        public float angleX;
        public float heightOffset;
        public float widthOffset;
    }
    private Transform mTrans;
    private Transform mMainCameraTrans;
    public bool Enable;
    /// <summary>
    /// Selects the setting that shakes: DIS is distance, VER heightOffset, HOR widthOffset and
    /// ANGLE angle_x. ShakeRange is in that setting's units.
    /// </summary>
    public enum Mode {
        DIS,
        VER,
        HOR,
        ANGLE
    }
    public Mode ShakeMode;
    private M3CamerInfo mM3CameraInfo = new M3CamerInfo();
    public float ShakeRange = 0.003f;
    public int ShakeCnt = 3;
    public float ShakeDelta = 0.03f;
    private float mDuringTime;
    private float mLastShakeTime;
    private int mCurShakeIndex;

    void Start() {
        mTrans = Singleton<ZooGameCamera>.inst.transform;
        mMainCameraTrans = Singleton<ZooGameCamera>.inst.mainCamera.transform;
    }

    public void SaveCameraInfo () {
        mM3CameraInfo.angleX = Singleton<ZooGameCamera>.inst.angle_x;
        mM3CameraInfo.distance = Singleton<ZooGameCamera>.inst.distance;
        mM3CameraInfo.heightOffset = Singleton<ZooGameCamera>.inst.heightOffset;
        mM3CameraInfo.widthOffset = Singleton<ZooGameCamera>.inst.widthOffset;
    }

    /// <summary>
    /// Only angle_x comes back from the saved values. Distance goes to the current mode's preset,
    /// the offsets to 0.5 and 0, and the main camera to its default local position.
    /// </summary>
    void RecoverCameraInfo () {
        Singleton<ZooGameCamera>.inst.angle_x = mM3CameraInfo.angleX;
        Singleton<ZooGameCamera>.inst.distance = Singleton<ZooGameCamera>.inst[Singleton<ZooGameCamera>.inst.cameraMode];
        Singleton<ZooGameCamera>.inst.heightOffset = 0.5f;
        Singleton<ZooGameCamera>.inst.widthOffset = 0.0f;
        mMainCameraTrans.localPosition = new Vector3(0.0f, 0.0f, -0.5f);
    }

    void FixedUpdate() {
        if (Enable) {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so steps fall on
            // physics ticks. The first step waits until one full ShakeDelta has accumulated.
            if (mDuringTime - mLastShakeTime >= ShakeDelta) {
                mLastShakeTime = mDuringTime;
                if (ShakeMode == Mode.DIS) {
                    ShakeDis();
                } else if (ShakeMode == Mode.VER) {
                    ShakeVertical();
                } else if (ShakeMode == Mode.HOR) {
                    ShakeHor();
                } else if (ShakeMode == Mode.ANGLE) {
                    ShakeAngle();
                }
                mCurShakeIndex++;
            }
            // Each cycle is two steps, so ShakeCnt 3 ends after six: out, back, out, back, out,
            // back.
            if (mCurShakeIndex >= (ShakeCnt * 2)) {
                Enable = false;
                mDuringTime = 0.0f;
                mLastShakeTime = 0.0f;
                mCurShakeIndex = 0;
                RecoverCameraInfo();
                return;
            }
            mDuringTime += Time.deltaTime;
        }
    }
    
    void ShakeVertical () {
        // Even steps push out and odd steps return, so the camera sits on the baseline after the
        // final step.
        if (mCurShakeIndex % 2 == 0) {
            Singleton<ZooGameCamera>.inst.heightOffset = mM3CameraInfo.heightOffset + ShakeRange;
        } else if (mCurShakeIndex % 2 == 1) {
            Singleton<ZooGameCamera>.inst.heightOffset = mM3CameraInfo.heightOffset;
        }
    }

    void ShakeDis () {
        if (mCurShakeIndex % 2 == 0) {
            Singleton<ZooGameCamera>.inst.distance = mM3CameraInfo.distance + ShakeRange;
        } else if (mCurShakeIndex % 2 == 1) {
            Singleton<ZooGameCamera>.inst.distance = mM3CameraInfo.distance;
        }
    }

    void ShakeHor () {
        if (mCurShakeIndex % 2 == 0) {
            Singleton<ZooGameCamera>.inst.widthOffset = mM3CameraInfo.widthOffset + ShakeRange;
        } else if (mCurShakeIndex % 2 == 1) {
            Singleton<ZooGameCamera>.inst.widthOffset = mM3CameraInfo.widthOffset;
        }
    }

    void ShakeAngle () {
        if (mCurShakeIndex % 2 == 0) {
            Singleton<ZooGameCamera>.inst.angle_x = mM3CameraInfo.angleX + ShakeRange;
        } else if (mCurShakeIndex % 2 == 1) {
            Singleton<ZooGameCamera>.inst.angle_x = mM3CameraInfo.angleX;
        }
    }
}
