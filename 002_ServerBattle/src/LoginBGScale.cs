/*
 * Scales the login background up evenly when the full screen is wider than the design aspect
 * ratio, so it still covers the width. For example, a design ratio of 1.5 on a 2.0 screen gives a
 * scale of 1.33. Screens that are narrower or equal keep their current scale.
 */
using UnityEngine;

public class LoginBGScale : MonoBehaviour {
    void Start()
    {
        int w = Screen.width;
        int h = Screen.height;
        Vector2 s1 = UIAdapterUtil.GetFullScreenSizeIPhoneX();
        w = Mathf.CeilToInt(s1.x);
        h = Mathf.CeilToInt(s1.y);
        float designW = UIAdapterUtil.designWidth;
        float designH = UIAdapterUtil.designHeight;

        float s = designW / designH;
        float s2 = (float)w / (float)h;
        if (s < s2)
        {
            Vector3 scale = Vector3.one * (s2 / s);
            transform.localScale = scale;
        }
    }
}
