/*
 * Shows a modal message in one of three layouts chosen by SetMessage, and passes the user's answer
 * to whichever callbacks were bound beforehand. OnAwake caches the child widgets and the UIPanel,
 * so every setter needs it to have run first. A yes or no click runs the two-way callback, then
 * the parameter callback, then the virtual hook that subclasses override, and finally destroys the
 * box. Closing runs only the plain callback.
 */
using UnityEngine;


public class Panel_MessageBox : IPanel {
	UILabel m_label_message;

	GameObject				m_frame_dark;
	GameObject				m_button_close;
	GameObject				m_button_yes;
	GameObject				m_button_no;

	MESSAGETYPE				m_type = MESSAGETYPE.INFO;
	MessageCallback			m_callback = null;
	MessageCallback_YesNo   m_callback_yesno = null;
    MessageCallback_YesNoParam m_callback_yesnoParam = null;
    int myParam = 0;

    UIPanel catchedPanel;

    protected override void OnAwake() {
		m_label_message = transform.FindChild( "Label_Message" ).GetComponent< UILabel >();

		m_frame_dark = transform.FindChild( "Sprite_Background_Dark" ).gameObject;
		m_button_close = transform.FindChild( "Button_Close" ).gameObject;
		m_button_yes = transform.FindChild( "Button_Yes" ).gameObject;
		m_button_no = transform.FindChild( "Button_No" ).gameObject;

        this.catchedPanel = GetUIPanel();
	}

	// message box 타입이 YESNO일때 - Yes No UI Text를 설정하여야 함
	public void SetYesNoMsgKey( string yesKey, string noKey )
	{
		UI_Label labelBtnYes = m_button_yes.transform.Find( "Label" ).GetComponent< UI_Label >();
		UI_Label labelBtnNo = m_button_no.transform.Find( "Label" ).GetComponent< UI_Label >();

		labelBtnYes.SetText( yesKey );
		labelBtnNo.SetText( noKey );
	}

	public void SetMessage( MESSAGETYPE type, string message ) {
		m_type = type;

		// INFO shows no buttons over the dark frame. YESNO shows Yes and No and gets a clip height
		// of 330 instead of 267 to fit them. Any other type shows only Close and hides the dark
		// frame.
		if( m_type == MESSAGETYPE.INFO ) {
			m_button_yes.SetActive( false );
			m_button_no.SetActive( false );
			m_button_close.SetActive( false );

			m_frame_dark.SetActive( true );

			catchedPanel.baseClipRegion = new Vector4(0f, 0f, 396f, 267f);
		}
		else if( m_type == MESSAGETYPE.YESNO ) {
			m_button_yes.SetActive( true );
			m_button_no.SetActive( true );
			m_button_close.SetActive( false );

			m_frame_dark.SetActive( true );

			catchedPanel.baseClipRegion = new Vector4(0f, 0f, 396f, 330f);
		}
		else {
			m_button_yes.SetActive( false );
			m_button_no.SetActive( false );
			m_button_close.SetActive( true );

			m_frame_dark.SetActive( false );

			catchedPanel.baseClipRegion = new Vector4(0f, 0f, 396f, 267f);
		}

		if( m_label_message != null ) {
			m_label_message.text = message;
		}
	}

	public void BindCallback( MessageCallback callback ) {
		this.m_callback = callback;
	}

	public void BindCallback( MessageCallback_YesNo callback ) {
		this.m_callback_yesno = callback;
	}

    /// <summary>
    /// param is stored and handed back unchanged with the answer.
    /// </summary>
    public void BindCallback(MessageCallback_YesNoParam callback, int param)
    {
        this.m_callback_yesnoParam = callback;
        this.myParam = param;
    }

    protected virtual void OnClickYes() { }
    protected virtual void OnClickNo() { }

    /// <summary>
    /// If both two-way callbacks are bound, both fire, the parameter one second. The hook runs
    /// after them and before the destroy, so a subclass can still read its widgets.
    /// </summary>
    public void OnYes() {
		if( m_callback_yesno != null ) {
			m_callback_yesno.Invoke( true );
		}
        if (m_callback_yesnoParam != null) {
            m_callback_yesnoParam.Invoke(true, myParam);
        }

        OnClickYes();
		Destroy( this.gameObject );
	}

	public void OnNo() {
		if( m_callback_yesno != null ) {
			m_callback_yesno.Invoke( false );
		}
        if (m_callback_yesnoParam != null) {
            m_callback_yesnoParam.Invoke(false, myParam);
        }

        OnClickNo();
		Destroy( this.gameObject );
	}

	protected override void OnClose() {
		if( m_callback != null ) {
			m_callback();
		}
		Destroy( this.gameObject );
	}

    public void SetFontSize(int size)
    {
        m_label_message.fontSize = size;
    }
}
