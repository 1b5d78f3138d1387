/*
 * Shows a purchase prompt with a cost, a bought amount and a rest value, and reports yes, no or
 * close to the bound callbacks. OnAwake caches the labels, the sprite and the buttons, and
 * SetMessage then fills them. The caption labels take text keys through their UI_Label component
 * rather than raw text. Every answer destroys the box after its callback.
 */
using UnityEngine;

public class Panel_MessageBoxInfo : IPanel
{
    UILabel         m_label_cost;
    UILabel         m_label_costVal;
    UILabel         m_label_buy;
    UILabel         m_label_buyVal;
    UILabel         m_label_rest;
    UILabel         m_label_restVal;
    UISprite        m_sprite_cost;
    GameObject		m_frame_dark;
    GameObject		m_button_close;
    GameObject		m_button_yes;
    GameObject		m_button_no;

    MessageCallback			m_callback = null;
    MessageCallback_YesNo   m_callback_yesno = null;

    UIPanel catchedPanel;

    protected override void OnAwake()
    {
        m_label_cost = transform.FindChild("Label_Cost").GetComponent<UILabel>();
        m_label_costVal = transform.FindChild("Label_CostVal").GetComponent<UILabel>();
        m_label_buy = transform.FindChild("Label_Buy").GetComponent<UILabel>();
        m_label_buyVal = transform.FindChild("Label_BuyVal").GetComponent<UILabel>();
        m_label_rest = transform.FindChild("Label_Rest").GetComponent<UILabel>();
        m_label_restVal = transform.FindChild("Label_RestVal").GetComponent<UILabel>();
        m_sprite_cost = transform.FindChild("Sprite_Cost").GetComponent<UISprite>();

        m_frame_dark = transform.FindChild("Sprite_Background_Dark").gameObject;
        m_button_close = transform.FindChild("Button_Close").gameObject;
        m_button_yes = transform.FindChild("Button_Yes").gameObject;
        m_button_no = transform.FindChild("Button_No").gameObject;

        catchedPanel = GetUIPanel();
    }

    public void SetMessage(MESSAGE_BUYTYPE buy, MESSAGE_TARGETTYPE target, int costVal, int targetVal, int restTimeVal)
    {
        SetText(m_label_cost, "COST");

        // Only DIAMOND and GOLD set the cost icon. Any other buy type leaves the sprite as it was.
        switch (buy)
        {
            case MESSAGE_BUYTYPE.DIAMOND:
                m_sprite_cost.spriteName = "diamond";
                break;
            case MESSAGE_BUYTYPE.GOLD:
                m_sprite_cost.spriteName = "Glod";
                break;
        }

        // ENTERTIMES hides the second cost sprite and STAMINA shows it. Other targets change
        // neither caption, so those labels keep their earlier text.
        if (target == MESSAGE_TARGETTYPE.ENTERTIMES)
        {
            SetText(m_label_buy, "BUY_ENTERTIME");
            SetText(m_label_rest, "REST_RESETTIME");
            transform.FindChild("Sprite_Cost1").gameObject.SetActive(false);
        }
        else if (target == MESSAGE_TARGETTYPE.STAMINA)
        {
            SetText(m_label_buy, "BUY_STAMINA");
            SetText(m_label_rest, "REST_BUYTIME");
            transform.FindChild("Sprite_Cost1").gameObject.SetActive(true);
        }

        m_label_costVal.text = costVal.ToString();
        // A target value of zero or less blanks the amount, so 0 shows nothing while 5 shows "5".
        // The rest value is printed as given, even when it is zero.
        if (targetVal > 0)
        {
            m_label_buyVal.text = targetVal.ToString();
        }
        else
        {
            m_label_buyVal.text = string.Empty;
        }
        m_label_restVal.text = restTimeVal.ToString();
    }

    /// <summary>
    /// Hands key to the UI_Label on the label's object, which supplies the shown text.
    /// </summary>
    public void SetText( UILabel label, string key ) {
		UI_Label tag = label.transform.GetComponent< UI_Label >();
		tag.SetText( key );
	}

	public void BindCallback( MessageCallback callback ) {
		this.m_callback = callback;
	}

	public void BindCallback( MessageCallback_YesNo callback ) {
		this.m_callback_yesno = callback;
	}

	/// <summary>
	/// Yes and No invoke only the two-way callback; the plain callback runs only from OnClose.
	/// </summary>
	public void OnYes() {
		if( m_callback_yesno != null ) {
			m_callback_yesno.Invoke( true );
		}
		Destroy( this.gameObject );
	}

	public void OnNo() {
		if( m_callback_yesno != null ) {
			m_callback_yesno.Invoke( false );
		}
		Destroy( this.gameObject );
	}

	protected override void OnClose() {
		if( m_callback != null ) {
			m_callback();
		}
		Destroy( this.gameObject );
	}
}
