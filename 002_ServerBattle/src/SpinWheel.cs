using UnityEngine;

/// <summary>
/// The arrow of a lucky draw wheel: speeds up, turns, slows down onto the prize and stops,
/// turning its transform about z (degrees).
/// </summary>
public class SpinWheel : MonoBehaviour
{
    /// <summary>
    /// Speeds up from rest over "during" seconds, through totalAngle degrees, then keeps the speed
    /// reached; time is the seconds since the start.
    /// </summary>
    public void RunFast(float time, float during, float totalAngle)
    {
        float angle;
        if (time < during)
        {
            float t = time / during;
            angle = totalAngle * t * t;
        }
        else
        {
            // The speed at the end of the speed-up is 2 * totalAngle / during.
            angle = totalAngle + 2f * totalAngle / during * (time - during);
        }
        SetAngle(angle);
    }

    /// <summary>Slows down from startAngle through passAngle degrees, coming to rest after "during" seconds.</summary>
    public void RunSlowDown(float time, float during, float startAngle, float passAngle)
    {
        float t = Mathf.Clamp01(time / during);
        SetAngle(startAngle + passAngle * (1f - (1f - t) * (1f - t)));
    }

    public void Stop(float angle)
    {
        SetAngle(angle);
    }

    private void SetAngle(float angle)
    {
        transform.localEulerAngles = new Vector3(0f, 0f, angle % 360f);
    }
}
