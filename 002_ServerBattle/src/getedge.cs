/*
 * Builds one shared, disabled child camera that sees only the Map layer, copies the main camera's
 * lens settings, and renders into a 128x128 texture published globally. Before each render of this
 * object's camera, that child is redrawn with a replacement shader. Start must run first, since
 * OnPreRender uses the camera and shader it sets up.
 */
using UnityEngine;

public class getedge : MonoBehaviour
{
    

	public RenderTexture depthNormalTexture;
    /// <summary>
    /// Static, so only the first instance to start builds the camera; later ones reuse it but
    /// retarget it to their own texture.
    /// </summary>
    public static Camera theCam;
    public string textureName = "NdotV";
    public static Shader shaderforfilter;

	private Material m_Material;
	protected Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(shaderforfilter);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	
	void Start()
	{
        if(theCam == null)
        {
            var gameobj = new GameObject();
            
            gameobj.name = "Depth Camera";
            gameobj.transform.position = transform.position;
            gameobj.transform.rotation = transform.rotation;
            gameobj.transform.parent = transform;
            theCam = gameobj.AddComponent<Camera>();
            theCam.cullingMask = 1 << LayerMask.NameToLayer("Map");
            theCam.fieldOfView = Singleton<ZooGameCamera>.inst.mainCamera.fieldOfView;
            theCam.nearClipPlane = Singleton<ZooGameCamera>.inst.mainCamera.nearClipPlane;
            theCam.farClipPlane = Singleton<ZooGameCamera>.inst.mainCamera.farClipPlane;
        }
        

        theCam.enabled = false;
        if (depthNormalTexture == null)
        {
            depthNormalTexture = RenderTexture.GetTemporary(128, 128, 24);
            depthNormalTexture.filterMode = FilterMode.Bilinear;
        }
		theCam.targetTexture = depthNormalTexture;

		shaderforfilter = Shader.Find("cameraEffect/GetIMGforEdgeFilter");
        Shader.SetGlobalTexture(textureName, depthNormalTexture);

	}

    void OnPreRender()
    {
		// An empty tag renders every visible object with the replacement shader.
		theCam.RenderWithShader(shaderforfilter, string.Empty);
    }
	void LateUpdate()
	{
	
	}
    
	void OnDisable()
	{
        if (m_Material)
            DestroyImmediate(m_Material);
	}
	
}
