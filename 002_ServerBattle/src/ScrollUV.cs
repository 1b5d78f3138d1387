/*
 * Each frame sets the first material's main texture offset to elapsed time times each axis speed,
 * so the texture scrolls steadily.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour
{
    public float MscrollSpeed_X = 0.1f;
    public float MscrollSpeed_Y = 0.1f;
	
	void Update() {
		float position_X;
		float position_Y;
		
		position_X = Time.time * MscrollSpeed_X;
		position_Y = Time.time * MscrollSpeed_Y;
		GetComponent<MeshRenderer>().materials[0].SetTextureOffset("_MainTex" , new Vector2(position_X, position_Y));
	}
}
