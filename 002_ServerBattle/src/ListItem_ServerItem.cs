/*
 * Draws one server row. `Init` sets the name, a status colour and the recommend badge from a
 * `ServerItem`. A click on the background stores that server as the current one, then hides the
 * server list panel and shows the login panel. `Awake` binds the child widgets before `Init` uses
 * them.
 */
using UnityEngine;

public class ListItem_ServerItem:MonoBehaviour
{
    public string Name;
    public ServerItem Info;
    public bool Select;
    private UILabel mName;
    private UISprite mStatus;
    private UISprite mBG;
    private UISprite mRecommand;
    void Awake()
    { 
        mName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        mRecommand = transform.FindChild("Sprite_Recommand").GetComponent<UISprite>();
        mBG = transform.FindChild("Sprite_Bg").GetComponent<UISprite>();
        mStatus = transform.FindChild("Sprite_Status").GetComponent<UISprite>();
        UIEventListener.Get(mBG.gameObject).onClick = OnItemClick;
    }
    public void OnItemClick(GameObject obj)
    {
        // The selection is stored before `UpdateServerIP` runs on the login panel below.
        ServerManager.Instance.CurServer = Info;
        //切换界面 into login
        Panel_ServerList mServerList =UI.GetPanel<Panel_ServerList>();
        mServerList.SetVisible(false, false, false);
        Panel_Login mLogin = UI.GetPanel<Panel_Login>();
        mLogin.UpdateServerIP();
        mLogin.SetVisible(true, false, false);
    }
    public void Init(ServerItem item)
    {
        Info = item;
        mName.text = Info.Name;
        // Maintenance maps to gray, Busy to red, Crowed to yellow and Normal to green. Any other
        // state leaves the sprite as it was.
        if (Info.StateInfo==ServerItem.State.Maintenance)
        {
            mStatus.spriteName = "gray";
        }
        else if (Info.StateInfo == ServerItem.State.Busy)
        {
            mStatus.spriteName = "red";
        }
        else if (Info.StateInfo == ServerItem.State.Crowed)
        {
            mStatus.spriteName = "yellow";
        }
        else if (Info.StateInfo == ServerItem.State.Normal)
        {
            mStatus.spriteName ="green" ;
        }
        // The badge shows only for servers flagged `Recommand`.
        if (Info.Recommand)
        {
            mRecommand.enabled = true;
        }
        else
        {
            mRecommand.enabled = false;
        }
    }
}
