/*
 * Renders a top-down orthographic picture of the Map layer with the renderlightmap shader into a
 * RenderTexture and records the map's corner coordinates. OnEnterZone finds the shader and
 * measures the bounds of child renderers on the Map and Tok layers. It renders only when at least
 * one child renderer exists. Each render releases the previous texture first.
 */
using UnityEngine;


// 맵을 위에서 내려다보는 카메라로 lightmap 텍스처를 생성.
public class SetTopCamera : Singleton<SetTopCamera>
{
    public Vector2 mapstart;
    public Vector2 mapend;

    Vector3 max;
    Vector3 min;
    RenderTexture m_rt;
    Shader m_lightmapshader;

    public RenderTexture LightMapTexture { get { return m_rt; } }

	public void OnEnterZone() {
        m_lightmapshader = Shader.Find("renderlightmap");
        if (SetBound() == false) {
            return;
        }
		
        Render();
	}

    // 맵 경계값을 찾고 설정한다.
    bool SetBound() {
        // Starting from ±10000 lets the first matching renderer set every bound. If no child is on
        // those layers, the bounds keep these values.
        max = new Vector3(-10000,-10000,-10000);
        min = new Vector3(10000,10000,10000);

        Renderer[] array = transform.GetComponentsInChildren<Renderer>();
        if( array.Length == 0 ) {
            return false;
        }
        
        for (int i = 0; i < array.Length ; i++ ) {
            // 바운더리 계산은 Map과 Tok 레이어만을 기준으로 한다.
            if (LayerMask.LayerToName(array[i].gameObject.layer) == "Map" || LayerMask.LayerToName(array[i].gameObject.layer) == "Tok") {
                Vector3 minvec = array[i].renderer.bounds.min;
                Vector3 maxvec = array[i].renderer.bounds.max;

                if (min.x > minvec.x) {
                    min.x = minvec.x;
                }

                if (max.x < maxvec.x) {
                    max.x = maxvec.x;
                }

                if (min.y > minvec.y) {
                    min.y = minvec.y;
                }

                if (max.y < maxvec.y) {
                    max.y = maxvec.y;
                }

                if (min.z > minvec.z) {
                    min.z = minvec.z;
                }

                if (max.z < maxvec.z) {
                    max.z = maxvec.z;
                }
            }
        }

        return true;
    }


    void Render() {
        if (m_rt != null) {
            m_rt.Release();
            m_rt = null;
        }

        //	카메라 생성.
        GameObject camerago = new GameObject();
        Camera cam = camerago.AddComponent<Camera>();
        cam.enabled = false;

        //	카메라 위치와 좌표 설정.
        Vector3 minpos = min;
        Vector3 maxpos = max;
        // Half the extents; adding min gives the center, which the camera looks down on from 30
        // units above.
        Vector3 size = (maxpos - minpos)*0.5f;
        cam.cullingMask = 1 << LayerMask.NameToLayer("Map");

        Vector3 pos = size + minpos;
        camerago.transform.position = pos + Vector3.up * 30;
        camerago.transform.LookAt(pos);

        //	카메라 변수 설정.
        cam.orthographic = true;
        cam.nearClipPlane = 0.01f;
        cam.backgroundColor = Color.black;
        // The orthographic size is half the visible height, so the view spans the map's z extent,
        // and the texture's width-to-height ratio follows x to z. For x from 0 to 200 and z from 0
        // to 100, size is 100 by 50 and the texture is 128 by 64.
        cam.orthographicSize = size.z;  // 카메라 사이즈 z크기와 같게 설정한다.
        
        m_rt = new RenderTexture(128, (int)(128 * (size.z / size.x)), 16);
        cam.targetTexture = m_rt;
        cam.RenderWithShader(m_lightmapshader, string.Empty);
        
        cam.targetTexture = null;
        Object.DestroyImmediate(cam);
        Object.Destroy(camerago);

        // These are the corners seen from above: lowest x with highest z, and highest x with
        // lowest z.
        mapstart = new Vector2(min.x, max.z);
        mapend = new Vector2(max.x, min.z);
    }
}
