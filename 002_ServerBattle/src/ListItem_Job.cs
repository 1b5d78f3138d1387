/*
 * Drives one entry in the job list. Awake caches the toggle, the icon and the check sprite, so it
 * must run before Init. Init then fills them from a JobChangingInfo and installs one change
 * callback. Select turns the toggle on in the normal way but turns it off silently.
 * ReturnToBaseJob hands the linked previous item to Barracks.
 */
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

/// <summary>
/// 직업 변경시 보여지는 좌측 직업 리스트의 개별 아이템
/// </summary>
public class ListItem_Job : MonoBehaviour
{
    private UIToggle tog;
    private UISprite icon;
    private UISprite selectIcon;
    private JobChangingInfo myInfo;
    private ListItem_Job prevItem;
    public int myIdx;

    public JobChangingInfo MyInfo { get { return myInfo; } }

    /// <summary>
    /// 해당 엘리먼트 셋팅
    /// </summary>
    public void Init(JobChangingInfo info, int togGroup, EventDelegate onValueChange, ListItem_Job prevItem = null)
    {
        tog.group = togGroup;
        icon.spriteName = info.Flag;
        // The selected-state sprite is the flag name with _1 appended.
        selectIcon.spriteName = info.Flag + "_1";
        myInfo = info;
        var lst = new List<EventDelegate>();
        lst.Add(onValueChange);
        tog.onChange = lst;
        this.prevItem = prevItem;
    }

    public void Select(bool isSel)
    {
        if (isSel)
        {
            tog.value = true;
        }
        else
        {
            // The callbacks are detached while clearing, so deselecting does not fire
            // onValueChange; they are put back afterwards.
            var tmp = tog.onChange;
            tog.onChange = null;
            tog.value = false;
            tog.onChange = tmp;
        }
    }

    /// <summary>
    /// 하위직업으로 되돌리기
    /// </summary>
    public void ReturnToBaseJob()
    {
        if (prevItem != null)
        {
            Barracks.Instance.BaseJobChange(prevItem);
        }
    }

    void Awake()
    {
        tog = GetComponent<UIToggle>();
        icon = GetComponent<UISprite>();
        selectIcon = transform.Find("check").GetComponent<UISprite>();
    }

	void Start () 
    {
	
	}
}
