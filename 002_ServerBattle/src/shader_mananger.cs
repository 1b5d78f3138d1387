/*
 * Init has to run first: it adds a disabled personal camera and an axis child, takes the main
 * camera, gathers the renderers and adds the shadow. From then on, LateUpdate places the camera
 * and axis at the main bone (or this object) every frame and writes the axis matrix into each
 * gathered renderer's material. Call BindRenderer again when the model's renderers change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the 2D-style shader of an actor model: a personal camera and an axis transform under
/// the actor give the model's materials their view and placement each frame. It also keeps the
/// model's renderers and its ground shadow.
/// </summary>
public class shader_mananger : MonoBehaviour
{
    private const string SHADOW_PREFAB = "Character/BasePrefab/Shadow";

    public float distanceAway = 5f;
    public float distanceUp = 2f;
    public float targetHeight = 1f;

    public Camera Cam;
    public Camera DistCamera;
    public Transform Axis;
    public List<Renderer> Renderers = new List<Renderer>();

    private GameObject m_model;
    private Transform m_mainBone;
    private GameObject m_shadow;

    public void Init(GameObject model, Transform mainBone)
    {
        m_model = model;
        m_mainBone = mainBone;

        GameObject camObj = new GameObject("PersonalCamera");
        camObj.transform.parent = transform;
        Cam = camObj.AddComponent<Camera>();
        // A disabled camera does not draw by itself; LateUpdate only moves and aims it.
        Cam.enabled = false;

        GameObject axisObj = new GameObject("AxisTransform");
        axisObj.transform.parent = transform;
        Axis = axisObj.transform;

        DistCamera = Camera.main;

        BindRenderer();
        BindShadow();
    }

    public void BindRenderer()
    {
        GameObject root = m_model != null ? m_model : gameObject;
        // The list is replaced outright, and the true argument also takes renderers on inactive
        // children.
        Renderers = root.GetComponentsInChildren<Renderer>(true).ToList();
    }

    public void BindShadow()
    {
        // Nothing is made when a shadow already exists, so repeated calls keep a single shadow.
        if (m_shadow == null)
            m_shadow = OBJ.CreateObject(SHADOW_PREFAB, transform, true);
    }

    public void DestroyShadow()
    {
        if (m_shadow != null)
            Destroy(m_shadow);
        // Cleared even though Destroy takes effect at the end of the frame, so that BindShadow can
        // make a new shadow at once.
        m_shadow = null;
    }

    void LateUpdate()
    {
        // Both stay null until Init runs, so the component does nothing before then.
        if (Cam == null || Axis == null)
            return;

        Vector3 target = m_mainBone != null ? m_mainBone.position : transform.position;
        // With the defaults (up 2, away 5, height 1), a target at the origin and forward along +z,
        // the camera sits at (0,2,-5) and looks at (0,1,0).
        Cam.transform.position = target + Vector3.up * distanceUp - transform.forward * distanceAway;
        Cam.transform.LookAt(target + Vector3.up * targetHeight);
        Axis.position = target;
        Axis.rotation = transform.rotation;

        Matrix4x4 axisMatrix = Axis.localToWorldMatrix;
        foreach (Renderer r in Renderers)
        {
            if (r != null && r.material != null)
                r.material.SetMatrix(ShaderPropertyID._AxisM, axisMatrix);
        }
    }
}
