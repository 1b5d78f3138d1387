/*
 * Each LateUpdate turns the root node's heading relative to the main camera into an angle from
 * about -1 to 1, then picks one of eight quarter-wide segments. Within that segment it blends
 * between two of eight preset Euler rotations and local offsets, and applies the blend on top of
 * the current transform. Start fills in default presets and chooses the root node. In scenes whose
 * name contains Character, LateUpdate makes no change.
 */
using UnityEngine;

public class photogenicAngle : MonoBehaviour
{
	/// <summary>
	/// Holds no members; its notes label the eight default rotate entries in the same order.
	/// </summary>
	public class headangle
	{
		//Hide:-7.3,-1.47,13.1
		//Left:-2.6,-0.12,8.9
		//LeftUp:-17.98,1.97,6.16
		//Up:13.2,-1.61,15
		//Right:-1.5,0,3.5
		//RightDown:-3.1,-0.66,9.2
		//Down: 0.6,-9.29,4.12
		//DownHide:6,-12.7 ,2.83
	}

    public Vector3[] rotate;
    public Vector3[] position;

    public Transform rootnode;
    public float dir;
    public bool debugMode;

    public Quaternion initialoffsetrotation;
    public Vector3 initialoffsetposition;
	void Start () 
	{
        // Arrays of exactly eight set in the inspector are kept; any other length is replaced by
        // these defaults.
        if (rotate == null || rotate.Length != 8)
        {
            rotate = new Vector3[8];

            rotate[0] = new Vector3(-7.30f, -1.47f, 13.1f);

            rotate[1] = new Vector3(-2.6f, -0.12f, 8.9f);

            rotate[2] = new Vector3(-17.98f, 1.97f, 6.16f);

            rotate[3] = new Vector3(13.2f, -1.61f, 15f);

            rotate[4] = new Vector3(-1.5f, 0f, 3.5f);

            rotate[5] = new Vector3(-3.1f, -0.66f, 9.2f);

            rotate[6] = new Vector3(0.6f, -9.29f, 4.12f);

            rotate[7] = new Vector3(6f, -12.7f, 2.83f);
        }

        if(position == null || position.Length != 8)
        {
            position = new Vector3[8];
            position[0] = new Vector3(0f, 0f, 0f);

            position[1] = new Vector3(-0.05f, 0f, 0f);

            position[2] = new Vector3(-0.035f, 0f, 0f);

            position[3] = new Vector3(-0.02f, 0f, 0f);

            position[4] = new Vector3(-0.04f, 0f, 0f);

            position[5] = new Vector3(-0.015f, 0f, 0f);

            position[6] = new Vector3(0f, 0f, 0f);

            position[7] = new Vector3(-0.017f, 0f, 0f);
        }

        // In scenes whose loaded name contains Character, the pose root is the MainModel child,
        // and LateUpdate then leaves the transform alone.
        if (Application.loadedLevelName.Contains("Character"))
        {
            rootnode = ZALVEROUtil.GetChildContanisName("MainModel", transform.root);
        }
        else
        {
            rootnode = transform.root;
        }
	    
	}

    void LateUpdate()
    {

        if (rootnode == null)
            return;


        if (Application.loadedLevelName.Contains("Character"))
        {
            return;
        }

        Matrix4x4 cameraVp = Singleton<ZooGameCamera>.inst.mainCamera.transform.localToWorldMatrix;
        Matrix4x4 MatrixVp = rootnode.localToWorldMatrix;
        Matrix4x4 MatrixP = MatrixVp * cameraVp.inverse;
        float x = MatrixP.m02;//前方方向与向量X轴的点乘
        float y = -MatrixP.m00;//前方方向与向量Z轴点乘
        // Atan2 divided by PI gives about -1 to 1. For example, x = 1 and y = 0 give 0.5, which
        // lands at the end of the second positive segment with t = 1, so the pose is fully
        // rotate[2] and position[2].
        float angle = Mathf.Atan2(x, y) / Mathf.PI;//当前配置下-1到1的值
        Quaternion from = new Quaternion();
        Quaternion to = new Quaternion();
        Vector3 toPostion = new Vector3();
        Vector3 fromPostion = new Vector3();
        float t = 0;
        // Each quarter of the range blends between two neighbouring presets, with t rescaled to
        // 0..1 across that quarter.
        if (angle > 0 && angle <= 0.25f)
        {

            from.eulerAngles = rotate[0];
            to.eulerAngles = rotate[1];

            fromPostion = position[0];
            toPostion = position[1];
            t = angle * 4;
            
        }
        else if (angle > 0.25f && angle <= 0.5f)
        {
            from.eulerAngles = rotate[1];
            to.eulerAngles = rotate[2];


            fromPostion = position[1];
            toPostion = position[2];
            t = (angle - 0.25f) * 4;
        }
        else if (angle > 0.5f && angle <= 0.75f)
        {
            from.eulerAngles = rotate[2];
            to.eulerAngles = rotate[3];


            fromPostion = position[2];
            toPostion = position[3];
            t = (angle - 0.5f) * 4;
        }
        else if (angle > 0.75f && angle <= 1f)
        {
            from.eulerAngles = rotate[3];
            to.eulerAngles = rotate[4];



            fromPostion = position[3];
            toPostion = position[4];
            t = (angle - 0.75f) * 4;

        }
        else if (angle < 0 && angle >= -0.25f)
        {

            // The negative side also starts from entry 0, so both sides meet at the same pose near
            // angle 0.
            from.eulerAngles = rotate[0];
            to.eulerAngles = rotate[5];



            fromPostion = position[0];
            toPostion = position[5];
            t = Mathf.Abs(angle) * 4;

        }
        else if(angle < -0.25f && angle >= -0.5f)
        {
            from.eulerAngles = rotate[5];
            to.eulerAngles = rotate[6];


            fromPostion = position[5];
            toPostion = position[6];
            t = (Mathf.Abs(angle) - 0.25f) * 4;
        }
        else if (angle < -0.5f && angle >= -0.75f)
        {
            from.eulerAngles = rotate[6];
            to.eulerAngles = rotate[7];

            fromPostion = position[6];
            toPostion = position[7];
            t = (Mathf.Abs(angle) - 0.5f) * 4;

        }
        else if (angle < -0.75f && angle >= -1)
        {
            // Ends at entry 4, the same pose as angle 1, so the blend wraps around without a jump.
            from.eulerAngles = rotate[7];
            to.eulerAngles = rotate[4];


            fromPostion = position[7];
            toPostion = position[4];
            t = (Mathf.Abs(angle) - 0.75f) * 4;
        }
        if (debugMode)
        {
            // Half-bright rays show the axes before the adjustment; full-bright ones show them
            // after it.
            Debug.DrawRay(transform.position, transform.up * 0.1f, Color.red * 0.5f);
            Debug.DrawRay(transform.position, transform.forward * 0.1f, Color.yellow * 0.5f);
            Debug.DrawRay(transform.position, -Vector3.Cross(transform.up, transform.forward) * 0.1f, Color.green * 0.5f);
        }
        // The blended rotation is multiplied onto whatever rotation the transform holds when
        // LateUpdate runs.
        initialoffsetrotation = transform.rotation;
        transform.rotation = initialoffsetrotation * Quaternion.Slerp(from, to, t);

        initialoffsetposition = transform.localPosition;
        // Vector3.Slerp also interpolates length: between (-0.05,0,0) and (-0.035,0,0) at t = 0.5
        // it gives (-0.0425,0,0).
        transform.localPosition = initialoffsetposition + Vector3.Slerp(fromPostion, toPostion, t);
        if (debugMode)
        {
            Debug.DrawRay(transform.position, transform.up * 0.1f, Color.red);
            Debug.DrawRay(transform.position, transform.forward * 0.1f, Color.yellow);
            Debug.DrawRay(transform.position, -Vector3.Cross(transform.up, transform.forward) * 0.1f, Color.green);
        }
    }
}
