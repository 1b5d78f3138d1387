using UnityEngine;
[ExecuteInEditMode]
public class calculatebbox : MonoBehaviour {

	public string sp ;
	//计算bounding小技巧！
 
	public Vector3 VectorMultiply(Vector3 a,Vector3 b)
	{
		// Component-wise product, used below to apply a per-axis scale.
		return new Vector3(a.x*b.x,a.y*b.y,a.z*b.z);
	}
	/// <summary>
	/// 计算bbox
	/// </summary>
	/// <param name="go">要计算的MeshFilter所在的游戏物体</param>
	public Vector4 CalculateBbox(GameObject go)
	{
 
		MeshFilter[] meshFilters = go.GetComponentsInChildren<MeshFilter>();//获得MeshFilter组件
        Vector2 vMin ;
        Vector2 vMax ;
		// The ground-plane Y slot is held in vMin.y and vMax.y; it takes the meshes' Z and is
		// seeded as the X slot is.
		vMin.x = 10000f;//给定一个初始值
		vMax.x = -10000f;//给定一个初始值
		vMin.y = 10000f;//给定一个初始值
		vMax.y = -10000f;//给定一个初始值
		
		for(int i=0;i<meshFilters.Length;++i)
		{
			if(meshFilters[i].sharedMesh == null)
				continue;
 
			Bounds bounds = meshFilters[i].sharedMesh.bounds;//获得这个Mesh的包围盒子
			// Scales by the root's localScale even for child meshes, before rotating into world
			// space.
			Vector3 Min =  VectorMultiply(bounds.min,go.transform.localScale);
			Vector3 Max =  VectorMultiply(bounds.max,go.transform.localScale);
			Vector3 vTemp =meshFilters[i].transform.position + meshFilters[i].transform.TransformDirection(Min);
			Vector3 vTemp2 =meshFilters[i].transform.position + meshFilters[i].transform.TransformDirection(Max);
 
			if(vMin.x >vTemp.x) vMin.x = vTemp.x;
			if(vMin.y > vTemp.z) vMin.y = vTemp.z;
			if(vMax.x <vTemp2.x ) vMax.x = vTemp2.x ;
			if(vMax.y < vTemp2.z) vMax.y = vTemp2.z;
		}
		// Only drawn in the Scene view; marks the two corners on the ground plane at y = 0.
		Debug.DrawRay(new Vector3(vMin.x,0,vMin.y),Vector3.forward,Color.red);
		Debug.DrawRay(new Vector3(vMax.x,0,vMax.y),Vector3.forward,Color.red);
       // Returned as (minX, Z from vMin, maxX, Z from vMax); with no meshes the seeds come back
       // unchanged, e.g. (10000, 10000, -10000, -10000).
       return new Vector4(vMin.x,vMin.y,vMax.x,vMax.y);
	}
	void Update()
	{
		// Recomputed every frame, in edit mode as well, so the sp text follows the object while it
		// is edited.
		Vector4 vv =CalculateBbox(gameObject);
		sp =  "Left=\""+ vv.x.ToString() + "\" "+
			  "Right=\""+ vv.z.ToString() + "\" "+
		      "Top=\""+ vv.y.ToString() + "\" "+
              "Bottom=\""+ vv.w.ToString() + "\"";
	}
}
