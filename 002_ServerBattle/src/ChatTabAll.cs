using UnityEngine;

/// <summary>
/// The channel tabs of the chat window: one toggle for each channel, named after it; choosing a
/// tab makes its channel the current one and shows only its view.
/// </summary>
public class ChatTabAll : MonoBehaviour
{
    void Awake()
    {
        foreach (ChannelInfo channel in ChatManager.Inst.Dic.Values)
        {
            Transform tab = transform.Find(channel.Type.ToString());
            if (tab == null)
                continue;
            DEF_CHAT.Type type = channel.Type;
            UIEventListener.Get(tab.gameObject).onClick = go => SelectTab(type);
        }
    }

    public void SelectTab(DEF_CHAT.Type type)
    {
        ChatManager.Inst.CurType = type;
        foreach (ChannelInfo channel in ChatManager.Inst.Dic.Values)
        {
            Transform tab = transform.Find(channel.Type.ToString());
            if (tab != null)
                tab.GetComponent<UIToggle>().value = channel.Type == type;
            if (channel.View != null)
                channel.View.gameObject.SetActive(channel.Type == type);
        }
        if (type == DEF_CHAT.Type.Family)
        {
            Panel_Chat.FamilyUnread = 0;
            if (UI.GetPanelExist<Panel_Chat>())
                UI.GetPanel<Panel_Chat>().UpdateFamilyWidget();
        }
    }
}
