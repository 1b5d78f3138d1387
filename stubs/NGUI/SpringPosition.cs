// Stands for NGUI's SpringPosition: springs its object to a target local position over a few
// frames (strength sets how fast); it disables itself and calls onFinished on arrival.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 after = Spring.Step(transform.localPosition, target, strength, Time.deltaTime);
        bool arrived = (after - target).sqrMagnitude < 0.01f;
        transform.localPosition = arrived ? target : after;
        if (arrived)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}
