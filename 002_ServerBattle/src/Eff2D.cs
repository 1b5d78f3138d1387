/*
 * Gathers the materials under this object that use one of four 2D tint shaders, but only when a
 * shader_mananger sits on this object or a parent. Each LateUpdate feeds them that manager's
 * camera view-projection, an axis transform and a second camera's view matrix. OnEnable rebuilds
 * the list from scratch, so materials added while enabled are not picked up until the next enable.
 * ShaderPropertyID holds precomputed shader property IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Eff2D : MonoBehaviour 
{
	private shader_mananger shaderManager;
	private List<Renderer> renderers = new List<Renderer>();
	private List<Material> mats = new List<Material>();
	private List<ParticleSystem> particles = new List<ParticleSystem>();

	void OnEnable()
	{
		// Cleared first so that disabling and re-enabling does not add the same materials again.
		mats.Clear();
		renderers.Clear();
		shaderManager = gameObject.GetComponentInParent<shader_mananger>();
		// With no manager found, the list stays empty and LateUpdate does nothing.
		if (shaderManager) 
		{
			// The true argument also collects renderers on inactive children.
			renderers = transform.GetComponentsInChildren<Renderer>(true).ToList();
			foreach (Renderer rend in renderers) 
			{
				// Renderer.materials hands back per-renderer material instances, so the matrices
				// set later affect only this object.
				foreach (Material mat in rend.materials)
				{
					if (  mat.shader.name == "M3Effect/2D/Additive Tint(2D)" ||
						  mat.shader.name == "M3Effect/2D/Alpha Blended Tint(2D)" ||
					      mat.shader.name == "M3Effect/2D/Additive Tint(2D) Front" ||
						  mat.shader.name == "M3Effect/2D/Alpha Blended Tint(2D) Front" )
					{
						mats.Add(mat);
					}
					// The outline width is zeroed on every material found, whether or not its
					// shader matched.
					mat.SetFloat("_outlinesize", 0f);
				}
			}

			particles = transform.GetComponentsInChildren<ParticleSystem>(true).ToList();
			foreach (ParticleSystem ps in particles)
			{
				var mat = ps.GetComponent<Renderer>().material;
				
				if (  mat.shader.name == "M3Effect/2D/Additive Tint(2D)" ||
					  mat.shader.name == "M3Effect/2D/Alpha Blended Tint(2D)" ||
				      mat.shader.name == "M3Effect/2D/Additive Tint(2D) Front" ||
					  mat.shader.name == "M3Effect/2D/Alpha Blended Tint(2D) Front" )
				{
					mats.Add(mat);
				}
				mat.SetFloat("_outlinesize", 0f);
			}



		}
	}

	void LateUpdate()
	{
		if (shaderManager) 
		{
			Matrix4x4 V = shaderManager.Cam.worldToCameraMatrix;
			Matrix4x4 P =  shaderManager.Cam.projectionMatrix;
			Matrix4x4 M = shaderManager.Axis.localToWorldMatrix;

			// P * V maps world points through the view first and the projection second.
			Matrix4x4 VP = P * V;

			for(int i = 0;i < mats.Count;i++)
			{
				// Skips entries whose material has since been destroyed.
				if (mats[i] == null) continue;
				mats[i].SetMatrix("_2DCamVP", VP);
				mats[i].SetMatrix("_PosM", M);
				mats[i].SetMatrix("_2D_V", shaderManager.DistCamera.worldToCameraMatrix );
			}
		}
	}

}
public class ShaderPropertyID
{
	public static readonly int _2DCamVP = Shader.PropertyToID("_2DCamVP");
	public static readonly int _PosM = Shader.PropertyToID("_PosM");
	public static readonly int _2D_V = Shader.PropertyToID("_2D_V");
	public static readonly int _AxisM = Shader.PropertyToID("_AxisM");
	public static readonly int _hitglow = Shader.PropertyToID("_hitglow");
	public static readonly int mapstart = Shader.PropertyToID("mapstart");
	public static readonly int mapend = Shader.PropertyToID("mapend");
	public static readonly int _hitcolor = Shader.PropertyToID("_hitcolor");
	public static readonly int _TintColor = Shader.PropertyToID("_TintColor");
	public static readonly int _alpha = Shader.PropertyToID("_alpha");
	public static readonly int _lighting = Shader.PropertyToID("_lighting");
	public static readonly int _lightTex = Shader.PropertyToID("_lightTex");
	public static readonly int _outlinesize = Shader.PropertyToID("_outlinesize");
    public static readonly int _Cutoff = Shader.PropertyToID("_Cutoff");
    public static readonly int _distanceFactor = Shader.PropertyToID("_distanceFactor");
    public static readonly int _timeFactor = Shader.PropertyToID("_timeFactor");
    public static readonly int _totalFactor = Shader.PropertyToID("_totalFactor");
    public static readonly int _waveWidth = Shader.PropertyToID("_waveWidth");
    public static readonly int _curWaveDis = Shader.PropertyToID("_curWaveDis");
}
