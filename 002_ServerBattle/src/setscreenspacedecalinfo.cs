/*
 * Each LateUpdate sends the reciprocal X and Z scale to the material as objsize.
 */
using UnityEngine;

public class setscreenspacedecalinfo : MonoBehaviour {
    public Transform t;
    Vector3 initpos;
    public float n = 0.5f;
    void Start()
    {
        initpos = transform.localPosition;
    }
    void LateUpdate () 
    {
        Vector3 g = transform.localScale;
        gameObject.renderer.material.SetVector("objsize",new Vector3(1f/g.x,1f,1f/g.z));
        if (t != null)
        {
            // With n = 0.5 it sits halfway between its start position and t, keeping its current
            // height.
            transform.position = Vector3.Lerp(transform.parent.TransformPoint(initpos), new Vector3(t.position.x, transform.position.y, t.position.z), n);
        }
	}
}
