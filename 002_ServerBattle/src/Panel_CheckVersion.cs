using UnityEngine;

/// <summary>
/// The notice of a client version the server refuses: the message and one button that runs the
/// bound callback (to the store, then quit).
/// </summary>
public class Panel_CheckVersion : IPanel
{
    UILabel m_label_message;
    GameObject m_button_ok;
    VERSION_MSG_TYPE m_type = VERSION_MSG_TYPE.INFO;
    VersionCallback m_callback = null;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        m_label_message = transform.FindChild("Label_Message").GetComponent<UILabel>();
        m_button_ok = transform.FindChild("Button_Yes").gameObject;
        UIEventListener.Get(m_button_ok).onClick = OnClickOk;
    }

    /// <summary>
    /// WAIT shows no button; the other kinds wait for the player.
    /// </summary>
    public void SetMessage(VERSION_MSG_TYPE type, string message)
    {
        m_type = type;
        m_button_ok.SetActive(m_type != VERSION_MSG_TYPE.WAIT);
        if (m_label_message != null)
            m_label_message.text = message;
    }

    public void BindCallback(VersionCallback callback)
    {
        m_callback = callback;
    }

    void OnClickOk(GameObject go)
    {
        SetVisible(false);
        if (m_callback != null)
            m_callback();
    }
}
