// Stands for the FastMobileBloom camera image effect: a component on the camera that holds the
// bloom settings (threshold, intensity, blur size and passes). Nothing is rendered here, so the
// settings are only kept.
using UnityEngine;

public class FastMobileBloom : MonoBehaviour
{
    public float threshhold = 0.25f;
    public float intensity = 0.75f;
    public float blurSize = 1.0f;
    public int blurIterations = 1;
}
