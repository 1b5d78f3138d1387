using System;
using UnityEngine;

/// <summary>
/// The device bar at the top right of the player panel: the clock, refreshed every few seconds.
/// </summary>
public class Widget_DeviceInfoBar : MonoBehaviour
{
    private const float RefreshTime = 5f;

    private UILabel mTime;
    private float mWait;

    void Awake()
    {
        mTime = transform.Find("Label_Time").GetComponent<UILabel>();
    }

    void Update()
    {
        mWait -= Time.deltaTime;
        if (mWait > 0f)
            return;
        mWait = RefreshTime;
        mTime.text = DateTime.Now.ToString("HH:mm");
    }
}
