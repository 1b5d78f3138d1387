/*
 * Shows one team member row: name, level, hp text and gauge, captain, offline and follow markers,
 * and the face icon. Awake fills the label and sprite dictionaries, so it must run before OnInit,
 * which stores the member and redraws. Clicking the row makes it Widget_Team.curItem and opens the
 * parent's menu at a slot taken from the last character of the clicked object's name.
 */
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class Widget_TeamItem : MonoBehaviour
{
    public TeamMember member;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UITexture texture;
    Vector3 customIconPos = new Vector3(-121, 0, 0);
    Vector3 defaultIconPos = new Vector3(-118.27f, 6.7f, 0);

    public void OnInit(TeamMember member)
    {
        this.member = member;
        OnInvalidate();
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        texture = transform.GetComponentInChildren<UITexture>();
        
        UIEventListener.Get(gameObject).onClick = OnClickMe;
        mSprites["OffLine"].enabled = false;
        mLabels["OffLine"].enabled = false;
        UIEventListener.Get(mSprites["FollowCaptain"].gameObject).onClick = OnFollowBtnClick;
    }

    void OnClickMe(GameObject go)
    {
        Widget_Team.curItem = this;

        // The object name must end in a digit from 1 to 3. For example, a name ending in "2" gives
        // idx 2 and opens the menu at menuPosList[1].
        int idx = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
        Widget_Team team = NGUITools.FindInParents<Widget_Team>(gameObject);
        team.ShowPopMenu(idx - 1);
    }

    public void OnInvalidate()
    {
        mLabels["name"].text = member.name;
        mLabels["level"].text = "Lv" + member.level;

        // An hp or maxHp of 0 is treated as unknown, so the row shows fixed text and an empty
        // gauge. Otherwise, for example, 450/900 fills the gauge to 0.5, clamped to the range 0 to
        // 1.
        if (member.hp == 0 || member.maxHp == 0)
        {
            mLabels["hp"].text = "超出可視範圍";
            mSprites["hpGauge"].fillAmount = 0;
        }
        else
        {
            mLabels["hp"].text = member.hp + "/" + member.maxHp;
            mSprites["hpGauge"].fillAmount = Mathf.Clamp01(member.hp / (float)member.maxHp);
        }

        mSprites["Leader"].enabled = member.isCaptain;
        mSprites["OffLine"].enabled = !member.isOnline;
        mLabels["OffLine"].enabled = !member.isOnline;
        mLabels["level"].enabled = member.isOnline;
        // The follow button's sprite is enabled only on the captain's row.
        mSprites["FollowCaptain"].enabled = member.isCaptain;

        string icon = DataListManager.inst.GetData("Job", member.job).GetString("face_Icon");

        // Without a face URL the icon uses the default position at 120 by 120. With a URL it uses
        // the custom position at 112 by 112. Both the URL and the job's face_Icon are then passed
        // to ChangeIconManager.
        if (string.IsNullOrEmpty(member.faceUrl))
        {
            texture.transform.localPosition = defaultIconPos;
            texture.SetDimensions(120, 120);
        }
        else
        {
            texture.transform.localPosition = customIconPos;
            texture.SetDimensions(112, 112);
        }

        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(texture, member.faceUrl, icon);
    }

    void OnFollowBtnClick(GameObject go)
    {
        TeamManager.FollowCaptain();
    }
}
