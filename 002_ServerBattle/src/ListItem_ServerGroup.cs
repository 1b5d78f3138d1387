/*
 * Draws one server-group row whose background click reports the group name through `OnGroupChange`
 * and marks a recommended server on the server list panel. `Awake` binds the child widgets, and
 * `Init` must set `Info` before a click.
 */
using UnityEngine;

public class ListItem_ServerGroup:MonoBehaviour
{
    public string Name;
    public ServerGroup Info;
    public delegate void GroupChange(string name);
    public GroupChange OnGroupChange;
    private UILabel mName;
    private UISprite mSelect;
    private UISprite mBG;
    void Awake()
    {
        mName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        mSelect = transform.FindChild("Sprite_Select").GetComponent<UISprite>();
        mBG = transform.FindChild("Sprite_Bg").GetComponent<UISprite>();
        UIEventListener.Get(mBG.gameObject).onClick = OnGroupClick;
    }
    public void OnGroupClick(GameObject obj)
    {
        // `OnGroupChange` is invoked directly, so the owner must assign it before any click.
        OnGroupChange(Info.Name);
        //设置服务器列表
        Panel_ServerList mServerList = UI.GetPanel<Panel_ServerList>();
        // The recommended server comes from `ServerManager` with no group argument, not from
        // `Info`.
        ServerItem item=ServerManager.Instance.GetRecommand();
        mServerList.SetRecommand(item.Name, true);
    }
    public void Select(bool enable)
    {
        if (enable)
        {
            mSelect.enabled = true;
        }
        else
        {
            mSelect.enabled = false;
        }
    }
    public void Init(ServerGroup group)
    {
        Info = group;
        mName.text = Info.Name;
    }
}
