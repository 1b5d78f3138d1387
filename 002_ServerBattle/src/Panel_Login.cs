/*
 * Runs the login screen: server choice, connection status, version check and the login request.
 * OnAwake looks up the widgets, binds the server, announcement and login handlers, and keeps the
 * login button hidden. OnOpen configures the account inputs, picks the current server, reconnects,
 * and starts timers that reveal the logo effect and the login button. Each OnUpdate polls the
 * barrack connection and calls Invalidate when it changes; OnInvalidate updates the status text,
 * requests a version check while connected, and once VersionPass is true enables login and may
 * auto-login.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class Panel_Login : IPanel
{
	UIButton m_button_login;
    UILabel m_label_state;
    UIInput m_input_id;
    UIInput m_input_password;
    private UIGrid accGrid;
    UIPopupList m_popupList_server;
    private GameObject annoBtn;
    private UILabel mServerTitle;
    private UISprite mServerBtn;
    private GameObject mUserCenter;

    /// <summary>
    /// m_connected mirrors NET.IsConnectedToBarrack as last seen in OnUpdate. isShow and isStop
    /// must both be true before ShowAnno opens the announcement.
    /// </summary>
    bool m_connected;
	bool m_isCorrectID;
    bool isShow = false;
    bool isStop = false;
    float mTimer = 0;
    /// <summary>
    /// Grows by 0.1 per OnUpdate call, not per second, and drives the login button pulse.
    /// </summary>
    float mTime = 0;
    bool mVersionPassed;
	
	bool m_enable_login = false;

    /// <summary>
    /// Nothing in this class sets it. OnInvalidate moves on to OnChangeState only once it is true,
    /// and CheckVersion stops sending requests once it is.
    /// </summary>
    public bool VersionPass
    {
        get
        {
            return mVersionPassed;
        }
        set
        {
            this.mVersionPassed = value;
        }
    }
    private GameObject logoEffObj;

    private GameObject mBgSprite;
    private GameObject mLogo;

    protected override void OnAwake()
	{
		UI.AddPanel( this);

      

        mBgSprite = transform.Find("Sprite_Background1").gameObject;
        mLogo = transform.Find("Sprite_Logo").gameObject;
		m_button_login = transform.FindChild("Button_Login").GetComponent<UIButton>();
		m_label_state = transform.FindChild("Label_ConnectState").GetComponent<UILabel>();
		m_input_id = transform.FindChild("accGrid/Input_Id").GetComponent<UIInput>();
        m_input_password = transform.FindChild("accGrid/Input_Password").GetComponent<UIInput>();
        accGrid = transform.Find("accGrid").GetComponent<UIGrid>();
        m_popupList_server = transform.FindChild("Button_Server").GetComponent<UIPopupList>();

        annoBtn = transform.Find("Button_Anno").gameObject;
        UIEventListener.Get(annoBtn).onClick = AnnoBtnClick;
        mServerTitle = transform.Find("Server/title").GetComponent<UILabel>();
		mServerBtn = transform.Find("Server").GetComponent<UISprite>();
		UIEventListener.Get(mServerBtn.gameObject).onClick = ServerClick;

		m_input_id.onChange.Add(new EventDelegate(OnChangeLabel));
		m_button_login.onClick.Add(new EventDelegate(OnLoginClick));

        TweenPosition.Begin(transform.Find("Server").gameObject, 1f, new Vector3(0f, -166.4f, 0f));
        BindServerList();
		
		Invalidate();
		// m_enable_login turns true only through OnChangeState. The button is shown later by
		// DelayTime or SetLoginBtn.
		m_enable_login = false;
        m_button_login.gameObject.SetActive(false);
        m_label_state.gameObject.SetActive(true);
        mUserCenter = transform.FindChild("UserCenter").gameObject;
        // The logo effect is created only when IsIOSCheck is false, and every later use of
        // logoEffObj repeats that check.
        if (!CFG.IsIOSCheck())
        {
            mBgSprite.SetActive(true);
            mBgSprite.AddComponent<LoginBGScale>();
            mLogo.SetActive(false);
            logoEffObj=UI.AddEffect(transform, "Eff_Ui_LOGO_02", string.Empty);
            logoEffObj.transform.localPosition = new Vector3(-350,135,0);
            logoEffObj.SetActive(false);

        }
        else
        {
            mBgSprite.SetActive(true);
            mBgSprite.AddComponent<LoginBGScale>();
            mLogo.SetActive(true);
        }
        SOUND.PlaySound("Sound/system/login_titleappear");
    }
	
	protected override void OnOpen()
	{
        int enablePassword = DataProperty.DataListManager.inst.GetData("GameConfig", "EnablePassword").GetInt("default");

        // The password field shows only when GameConfig EnablePassword is 1. Outside DebugMode and
        // LoginInput, both inputs are hidden.
        m_input_password.gameObject.SetActive(enablePassword == 1);

        accGrid.Reposition();
        if (!CFG.DebugMode && !CFG.LoginInput)
        {
            m_input_password.gameObject.SetActive(false);
            m_input_id.gameObject.SetActive(false);
        }

        if (!CFG.IsIOSCheck())
        {
            logoEffObj.SetActive(false);
        }
        StartCoroutine(DelayShowLogo());
        StartCoroutine(DelayTime());
        mUserCenter.SetActive(false);
        // InitServer picks the server, then UpdateServerIP applies it to the title and the PLAYER
        // server IDs and reconnects, so the two run in this order.
        InitServer();
        UpdateServerIP();
    }

    IEnumerator DelayShowLogo()
    {
        yield return new WaitForSeconds(0.5f);
        if (!CFG.IsIOSCheck())
        {
            logoEffObj.SetActive(true);
        }
    }

    /// <summary>
    /// After 2 seconds the announcement may open, and 0.4 seconds later the login button is shown,
    /// even if SetLoginBtn(false) hid it before.
    /// </summary>
    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(2.0f);
        isStop = true;
        ShowAnno();
        yield return new WaitForSeconds(0.4f);
        m_button_login.gameObject.SetActive(true);
    }

    void OnUserCenter(GameObject obj)
    {
        Singleton<SDKUtil>.inst.AccountSwitch();
    }

    public void ContinueGame()
    {
        NET.BARRACK_REQ.Request_Login(CFG.last_logined_id, Singleton<SDKUtil>.inst.Token, 1, string.Empty);
        Debug.Log("login id " + CFG.last_logined_id + " server id " + CFG.last_logined_ip);
    }
	
	protected override void OnStart()
	{
		SetVisible(true, false, false);
        
        m_input_id.value = CFG.last_logined_id;
        m_input_password.value = CFG.last_logined_pw;
        BindServerList();
	}
	
	protected override void OnInvalidate()
	{
        if (m_connected == false)
		{
			m_label_state.text = TEXT.MESSAGE("LOGIN_CONNECTING");
		}
		else
		{
			m_label_state.text = TEXT.MESSAGE("LOGIN_CONNECTED");
		}
		
		// An empty ID or the literal placeholder ID counts as not entered.
		if(m_input_id.value == "ID" || m_input_id.value == string.Empty)
		{
			m_isCorrectID = false;
		}
		else
		{
			m_isCorrectID = true;
		}
	
		CheckVersion();
		if(mVersionPassed)
			OnChangeState();
	}

	private void ServerClick( GameObject obj)
	{
        // HK channel builds let the SDK switch servers; other builds use the in-game list.
        if (Singleton<SDKUtil>.inst.IsHKChannel())
        {
            Singleton<SDKUtil>.inst.ChangeServer();
        }
        else
        {

            OpenServerList();
        }

	}

	private void OpenServerList()
	{
		// With no recent servers, the server list is requested first and a wait is shown instead
		// of opening the panel.
		if(ServerManager.Instance.RecentList.Count < 1)
		{
            NET.BARRACK_REQ.Request_LastLoginServer();
			UI.Wait(true);
		}
		else
		{
			Panel_ServerList panel = UI.GetPanel<Panel_ServerList>();
			panel.InitUI();			
			panel.SetVisible(true, false, false);	
		}
	}
    public void ShowAnno()
    {
        // Opens only after DelayTime has set isStop and SetLoginBtn(true) has set isShow.
        // DelayTime calls this once at 2 seconds, so if isShow arrives later, only the
        // announcement button opens it.
        if (isShow && isStop)
        {
            Panel_Announcement panel = UI.GetPanel<Panel_Announcement>();
            panel.Init(NoticeManager.Inst.AnnounceList);
            panel.SetVisible(true, false, false);
        }
    }
    private void AnnoBtnClick( GameObject go)
    {
        ShowAnno();
    }
	
	protected override void OnUpdate()
	{
        // With mTime rising 0.1 per call, the button starts scaling to 1.2 once mTime passes 5.0,
        // about 50 calls in, and every further call restarts that tween. Past 7.0, about 20 calls
        // later, mTime resets and the button scales back to 1.
        mTime += 0.1f;
        if (mTime > 5.0f)
        {
            TweenScale.Begin(transform.FindChild("Button_Login").gameObject, 0.2f, new Vector3(1.2f, 1.2f, 1.2f));
            if (mTime > 7.0f)
            {
                mTime = 0.0f;
                TweenScale.Begin(transform.FindChild("Button_Login").gameObject, 0.2f, new Vector3(1f, 1f, 1f));
            }
        }
		
		bool connected = NET.IsConnectedToBarrack;
		
		if( m_connected != connected)
		{
			m_connected = connected;
			Invalidate();
		}
	}
	
	void BindServerList()
	{
		m_popupList_server.items.Clear();
        
        // The popup lists server keys. UpdateCurrentServer then copies the selected key's IP, and
        // leaves current_server_ip unchanged if the key is not in the list.
        foreach (KeyValuePair<string, string> kv in HOST.server_list)
        {
            m_popupList_server.items.Add(kv.Key);            
        }
        m_popupList_server.value = HOST.current_server_key;
		UpdateCurrentServer();
	}
	
	public void OnChangeServer()
	{
		UpdateCurrentServer();
        NET.Reconnect();
	}
	
	void UpdateCurrentServer()
	{
		HOST.current_server_key = m_popupList_server.value;
		
		if( HOST.server_list.ContainsKey( HOST.current_server_key) )
		{
			HOST.current_server_ip = HOST.server_list[ HOST.current_server_key];
		}
	}
	
	public void OnChangeLabel()
	{
		Invalidate();
	}


	private void UpdateServerInfo()
	{
        if (ServerManager.Instance.CurServer != null)
        {
            HOST.current_server_ip = ServerManager.Instance.CurServer.IP;
            // The plain Name is shown in DebugMode or when HKName is null; otherwise HKName is
            // shown. GameServerName takes HKName in both cases.
            if (CFG.DebugMode || ServerManager.Instance.CurServer.HKName == null)
            {
                mServerTitle.text = ServerManager.Instance.CurServer.Name + TEXT.LABEL("ClickChange");
            }
            else
            {
                mServerTitle.text = ServerManager.Instance.CurServer.HKName + TEXT.LABEL("ClickChange");
            }
			PLAYER.ChatServerID = ServerManager.Instance.CurServer.ChatServerID;
			PLAYER.PayServerID = ServerManager.Instance.CurServer.PayServerID;
			PLAYER.GameServerID = ServerManager.Instance.CurServer.ID;
			PLAYER.GameServerName = ServerManager.Instance.CurServer.HKName;
            Debug.Log("[UpdateServerInfo] Cur Server IP " + ServerManager.Instance.CurServer.IP);
            mServerTitle.transform.localPosition = new Vector3(0, 0, 0);
        }
		else
		{
			// With no current server, the title shows a generic label and the IP falls back to
			// loopback.
			mServerTitle.text = TEXT.LABEL("ServerItem") + TEXT.LABEL("ClickChange");
			mServerTitle.transform.localPosition = Vector3.zero;
			HOST.current_server_ip = "127.0.0.1";
			Debug.Log("[UpdateServerInfo] Cur Server IP Is None");
		}

	}

	void ForTest ()
	{
		ServerManager.Instance.CurServer = ServerManager.Instance.GetHKServer(999);
		ServerManager.Instance.CurServer.HKName = "ReviewServer";
		HOST.current_server_ip = ServerManager.Instance.CurServer.IP;
		mServerTitle.text =  ServerManager.Instance.CurServer.HKName + TEXT.LABEL("ClickChange");
		
		PLAYER.ChatServerID = ServerManager.Instance.CurServer.ChatServerID;
		PLAYER.PayServerID = ServerManager.Instance.CurServer.PayServerID;
		PLAYER.GameServerID = ServerManager.Instance.CurServer.ID;
		PLAYER.GameServerName = ServerManager.Instance.CurServer.HKName;
		
		mServerTitle.transform.localPosition = new Vector3(0, 0, 0);
		Debug.Log("Cur Server IP " + ServerManager.Instance.CurServer.IP);
	}

    public void UpdateServerIP()
    {
        UpdateServerInfo();
        NET.Reconnect(); 
    }

	private void UpdateRecommandServer()
	{
		ServerItem item = ServerManager.Instance.Items[ServerManager.Instance.RecommandId];
		ServerManager.Instance.CurServer = item;
		
		UpdateServerInfo();
	}
	
	public void InitServer()
	{
        // HK channel builds return here and keep whatever CurServer already holds.
        if (Singleton<SDKUtil>.inst.IsHKChannel())
        {
            return;
        }
		// last_logined_ip holds a server ID. Empty selects the recommended server and clears
		// LastLogin; a known ID selects that server and sets it as LastLogin; an unknown ID
		// selects the recommended server and leaves LastLogin as it was. int.Parse throws on a
		// non-numeric value.
		if(CFG.last_logined_ip == string.Empty)
		{
        	ServerItem recommand = ServerManager.Instance.GetRecommand();
        	ServerManager.Instance.CurServer = recommand;
			ServerManager.Instance.LastLogin = null;
		}
		else if(ServerManager.Instance.Items.ContainsKey(int.Parse(CFG.last_logined_ip)))
		{
			ServerManager.Instance.CurServer = ServerManager.Instance.Items[int.Parse(CFG.last_logined_ip)];
			ServerManager.Instance.LastLogin = ServerManager.Instance.CurServer;
		}
		else
		{
			ServerItem recommand = ServerManager.Instance.GetRecommand();
			ServerManager.Instance.CurServer = recommand;
		}
		HOST.current_server_ip = ServerManager.Instance.CurServer.IP;
	}
	
	public void OnLoginClick()
	{
        // A closed server shows its Note and a server in maintenance shows a floating message,
        // unless SkipLogin.canSkip is set; either way the click ends there.
        if (!ServerManager.Instance.IsOpen && !SkipLogin.canSkip)
        {
            Panel_MessageConfirm message = UI.GetPanel<Panel_MessageConfirm>();
            message.Init(ServerManager.Instance.CurServer.Note);
            message.SetVisible(true, false, false);
            return;
        }
        if (ServerManager.Instance.CurServer.StateInfo == ServerItem.State.Maintenance && !SkipLogin.canSkip)
		{		
		UI.FloatingBox( TEXT.MESSAGE("ServerStop"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
		
		return;
		}

		// m_enable_login is true only while connected, as set by OnChangeState.
		if(m_enable_login == true)
		{
			if( CFG.DebugMode || CFG.LoginInput )
			{
                if (m_input_password.gameObject.activeSelf)
                {
                    // When the password field is shown, a password shorter than 6 characters is
                    // rejected. The request carries the ID and the SDK token; the password is only
                    // saved in CFG.
                    if (m_input_password.value.Length < 6)
                    {
                        UI.FloatingBox("密码太短",99, default(Color), 400, "UI", "Sound/system/button_click_2");
                        return;
                    }

                    CFG.last_logined_id = m_input_id.value;
                    CFG.last_logined_pw = m_input_password.value;
                    NET.BARRACK_REQ.Request_Login(CFG.last_logined_id, Singleton<SDKUtil>.inst.Token, 1, string.Empty);
                }
                else
                {
                    CFG.last_logined_id = m_input_id.value;

                    NET.BARRACK_REQ.Request_Login(CFG.last_logined_id, Singleton<SDKUtil>.inst.Token, 1, string.Empty);
                }
                
			}
			else
			{
				// Without an SDK channel, SendLogIn is tried first, and ContinueGame logs in with
				// the last ID when it returns false. With a channel, HKLogin is used.
				if(Singleton<SDKUtil>.inst.Channel == string.Empty)
				{
					bool d = Singleton<SDKUtil>.inst.SendLogIn();
					if(!d)
					{
						ContinueGame();
					}
				}
				else
				{
					Singleton<SDKUtil>.inst.HKLogin();
				}
			}
		}
	}
	
	void CheckVersion()
	{
		// Requests a check only while connected and not yet passed, so each Invalidate in that
		// state sends another request with CFG.Version.
		if(m_connected == true && mVersionPassed == false)
		{
			DataProperty.Data data = DataProperty.DataListManager.inst.GetData("GameConfig", "Version");
			
			string version = data.GetString("version");			
			version = CFG.Version;
			NET.BARRACK_REQ.Request_CheckVersion(version);
		}
	}
	
	void OnChangeState()
	{
		bool  enable = (m_connected == true) ? true : false;
		
		if(m_enable_login != enable)
		{
			m_enable_login = enable;
            m_label_state.gameObject.SetActive(m_enable_login == false);
		}
		
		if(m_connected == true)
		{
			// Runs on every state pass while connected, but AutoLogin clears PLAYER.NeedAutoLogin,
			// so the SDK direct login happens once per time the flag is set.
			AutoLogin();
		}
	}

    public void SetLoginBtn(bool enable)
    {
        // Enabling before DelayTime finishes only records isShow, and the button appears once
        // isStop is set. Disabling hides the button at once.
        if(enable)
        {
            isShow = true;
            if(isStop)
                m_button_login.gameObject.SetActive(enable);
        }
        else
        {
            m_button_login.gameObject.SetActive(enable);
        }
    }

    public void OnQuitGame()
    {
        Application.Quit();
    }
    public bool AutoLogin()
    {
        if(PLAYER.NeedAutoLogin == true)
        {
            PLAYER.NeedAutoLogin = false;
            Singleton<SDKUtil>.inst.LoginDirect();
            return true;
        }
        return false;
    }
}
