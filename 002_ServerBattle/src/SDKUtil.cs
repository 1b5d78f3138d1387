/*
 * Wraps a native platform SDK behind one singleton for login, server switching, payment, crash
 * reporting and event tracking. InitSDK must run first: it initializes the SDK, loads the channel
 * plugin, reads the channel ID, and registers this object as the listener for user and payment
 * messages. The native side answers with string messages to UserExternalCall and IAPExternalCall,
 * which read a code and a msg field and dispatch to private handlers. Login paths build
 * CFG.last_logined_id from the SDK user ID and a channel name from the "Channel" data list, then
 * continue in Panel_Login. Payment handlers close the wait spinner opened by YapForProduct, and on
 * success the order ID goes to the VIP manager.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using LitJson;
using Logger;
using static NET;
using SimpleJSON;
using UnityEngine;
using game;

/// <summary>
/// Singleton holding the SDK handles and the state the callbacks share: current channel ID, token,
/// the cached channel list and the pending init callback.
/// </summary>
public class SDKUtil : Singleton<SDKUtil>
{
	// 初始化回调
	public delegate void InitFinishCB();

	// 登陆回调
	public delegate void OnLoginEvent(int id);

	// 本地初始化参数
	private string appKey = "YOUR_APP_KEY";
	private string appSecret = "YOUR_APP_SECRET";
	private string privateKey = "YOUR_PRIVATE_KEY";
	private string oauthLoginServer = "http://203.0.113.10:8888";

	// vip管理类
	private VIPManager mManager;

	// 用户相关操作
	private GameUser mSDKUser;

	// 广告追踪
	private GameAdTracking mAdTracking;

	// 是否初始化失败
	private bool mUserInitFaield = false;

	// 当前渠道ID
	private string mCurChannelID = string.Empty;

	// 渠道名称列表
	private DataList mChannelList;

	// 当前的token
	private string mToken = string.Empty;

	// 初始化完成回调
	private InitFinishCB mFinishEvent;

	// 登陆完成回调
	public OnLoginEvent LoginEvent;

	// 错误信息上报类
	private GameCrash mSDKCrash;

	// 支付相关
	private GameIAP mSDKYAP;
	/// <summary>
	/// Sent as Yap_Type in every payment request; nothing in this class changes it.
	/// </summary>
	private string yapType = "WX";
    private string appStorePluginID;
    private string qynPluginID;
    /// <summary>
    /// Set to empty by InitYAP and passed as the plugin ID to both payForProduct and getOrderId, so
    /// the order is looked up under the same ID that was used to pay.
    /// </summary>
    private string curPluginID;

	/// <summary>
	/// 当前的token
	/// </summary>
	public int Token
	{
		get
		{
			// The token stays empty until a login-success or account-switch message stores its
			// msg, so -1 means no token yet. Otherwise the text must be a decimal integer for
			// int.Parse, e.g. "12345" gives 12345; other text throws.
			if (mToken == string.Empty)
			{
				return -1;
			}
			return int.Parse(mToken);
		}
	}

	/// <summary>
	/// 当前渠道ID
	/// </summary>
	public string Channel
	{
		get
		{
			return mCurChannelID;
		}
	}

	/// <summary>
	/// 是否初始化失败
	/// </summary>
	public bool UserFailed
	{
		get
		{
			return mUserInitFaield;
		}
	}

	#region InitSDK 初始化SDK
	/// <summary>
	/// 初始化SDK相关参数
	/// </summary>
	public void InitSDK(InitFinishCB finish = null)
	{
        // 初始化SDK
        game.Game.getInstance().init(appKey, appSecret, privateKey, oauthLoginServer);
		// 加载当前渠道的SDK
        game.Game.getInstance().loadPlugin();

        // 获取当前渠道ID
        mCurChannelID = Game.getInstance().getChannelId();
		Debug.Log("getChannelId" + mCurChannelID);

		// 初始化用户登陆
		InitUser();
		// Each Init step fetches an SDK singleton handle; many public methods check these handles
		// for null, so they return early if InitSDK has not run.
		InitYAP();

		InitCrash();

		//  广告追踪
		InitAdTracker();

        mManager = VIPManager.Inst;

		// The callback is stored so that OnInitSuccuess can run it when the native init-success
		// message arrives.
		mFinishEvent = finish;
        
		// 保证GameObject的存活
		DontDestroyOnLoad(this);

        // For this one channel ID no init-success message is awaited here: the callback runs at
        // once and is cleared, so a later OnInitSuccuess finds null and cannot run it a second
        // time.
        if (mCurChannelID == "999999")
        {
            if (mFinishEvent != null)
            {
                mFinishEvent();
                mFinishEvent = null;
            }
        }
        
	}
	/// <summary>
	/// 初始化用户登陆
	/// </summary>
	public void InitUser()
	{
		mSDKUser = GameUser.getInstance();
		// The listener is registered by method name, so renaming UserExternalCall stops every user
		// message from reaching this class.
		mSDKUser.setListener(this, "UserExternalCall");
	}
	/// <summary>
	///  初始化广告追踪
	/// </summary>
	public void InitAdTracker()
	{
	}
	/// <summary>
	/// 获取广告追踪的设备ID
	/// </summary>
	public string GetAdTrackDeviceId()
	{
		// Returns an empty string unless both the user handle and the ad-tracking handle exist.
		if (mSDKUser == null || mAdTracking == null)
		{
			return string.Empty;
		}
		string deviceId = mAdTracking.callStringFuncWithParam("getDeviceId", null);
		Debug.Log("GetDeviceId " + deviceId);
		return deviceId;
	}
	#endregion
	#region SDK 初始化与释放
	/// <summary>
	/// 释放平台SDK
	/// </summary>
	public void Release()
	{
		if (mSDKUser == null)
		{
			return;
		}
		Debug.Log("SDK Release");
	}
	/// <summary>
	/// 切服
	/// </summary>
	public void ChangeServer()
	{
        // Only asks the SDK to show its server list; the chosen server arrives later as a
        // change-server code in UserExternalCall, which calls OnChangeServerSuccess.
        if (mSDKUser.isFunctionSupported("gamedreamerServerList"))
		{
            mSDKUser.callFuncWithParam("gamedreamerServerList", null);
		}
	}

	/// <summary>
	/// Ignores its argument and asks the SDK for the current server as JSON. It updates
	/// ServerManager.Instance.CurServer, then branches on PLAYER.InitFinish: the first pass shows
	/// the login panel, later passes log in and continue the game.
	/// </summary>
	private void OnChangeServerSuccess(string result)
	{
		string serverId = string.Empty, serverName = string.Empty, address = string.Empty, port= string.Empty;
        if (mSDKUser.isFunctionSupported("getCurrentServer"))
        {
            string retVal = mSDKUser.callStringFuncWithParam("getCurrentServer", null);
            ParseServerInfo(retVal, out serverId, out serverName, out address, out port);
        }

		// serverId stays empty when getCurrentServer is unsupported, and then CurServer is left
		// unchanged.
		if (serverId != string.Empty)
		{
			// serverCode must be numeric text for int.Parse, e.g. "12" looks up server 12; when
			// the lookup gives null only a log line follows.
			ServerManager.Instance.CurServer = ServerManager.Instance.GetHKServer(int.Parse(serverId));
            if (ServerManager.Instance.CurServer == null)
            {
                Debug.Log("CurServer is null");
            }
            else
            {
                Debug.Log("CurServer is not null " + ServerManager.Instance.CurServer.RealID);
                ServerManager.Instance.CurServer.HKName = serverName;
                ServerManager.Instance.CurServer.HKAddress = address;
            }
		}

		// 获取渠道ID和token
		if (!PLAYER.InitFinish)
		{
			// On the first pass the login panel reloads the server address and is shown; setting
			// InitFinish sends later change-server messages to the else branch.
			Debug.Log("IOS Change Server Before Panel Login:" + serverId + "  " + serverName);
			Panel_Login loginPanel = UI.GetPanel<Panel_Login>();
			loginPanel.UpdateServerIP();
			loginPanel.SetVisible(true);
			PLAYER.InitFinish = true;
		}
		else
		{
			// Builds the same login ID as OnLoginSuccess and LoginDirect before continuing into
			// the game.
			string userId = mSDKUser.getUserID();
			if (mChannelList == null)
			{
				mChannelList = DataListManager.inst.GetDataList("Channel");
			}
			Data s_channel = mChannelList.Get(mCurChannelID);
			// The login ID is the user ID, a "$", then the channel name, e.g. user "u1" on channel
			// name "abc" gives "u1$abc".
			CFG.last_logined_id = userId + "$" + GetChannelName(s_channel);
			Panel_Login loginPanel = UI.GetPanel<Panel_Login>();
			Debug.Log("IOSServerLogin " + CFG.last_logined_id);
			loginPanel.ContinueGame();
		}
	}

	/// <summary>
	/// The outs are cleared first, then each is read from one JSON key, e.g.
	/// {"serverCode":"3","serverName":"S3","address":"h","port":"80"} yields "3", "S3", "h" and
	/// "80".
	/// </summary>
	public void ParseServerInfo(string str, out string serverId, out string serverName, out string address, out string port)
	{
		serverId = string.Empty;
		serverName = string.Empty;
		address = string.Empty;
		port = string.Empty;
        Debug.Log(str);

        JSONNode c = JSON.Parse(str);
        serverId = c["serverCode"].Value;
        serverName = c["serverName"].Value;
        address = c["address"].Value;
        port = c["port"].Value;
    }

	/// <summary>
	/// 通知渠道当前服务器
	/// </summary>
	public void HKLogin()
	{
        // Needs ServerManager.Instance.CurServer to be set; its ID goes to the SDK as text.
        CheckServer(ServerManager.Instance.CurServer.ID.ToString());
	}

	public void CheckServer(string serverId)
	{
		// The server ID is wrapped in a GameParam; if the SDK lacks the function, nothing is sent
		// and no error is raised.
		GameParam param = new GameParam(serverId);
        if (mSDKUser.isFunctionSupported("gamedreamerCheckServer"))
		{
            mSDKUser.callFuncWithParam("gamedreamerCheckServer", param);
		}
	}
	#endregion

	#region 登陆登出相关
	/// <summary>
	/// 执行登陆动作
	/// </summary>
	/// <value><c>true</c> if this instance send log in; otherwise, <c>false</c>.</value>
	public bool SendLogIn()
	{
		LogSystem.Log("Send log in");
		if (mSDKUser == null)
		{
			return false;
		}
		// 调起登陆界面
		mSDKUser.login();
		// True only means the login UI was requested; the result arrives later through
		// UserExternalCall.
		return true;
	}
	/// <summary>
	/// 执行退出动作
	/// </summary>
	/// <value><c>true</c> if this instance send exit; otherwise, <c>false</c>.</value>
	public bool SendExit()
	{
		LogSystem.Log("Send exit");
		if (mSDKUser == null)
		{
			return false;
		}
        // False covers both a missing user handle and an SDK without an exit function; in both
        // cases nothing was sent.
        if (mSDKUser.isFunctionSupported("exit"))
		{
			Debug.Log("Send Real Exit");
            mSDKUser.callFuncWithParam("exit", null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 初始化成功
	/// </summary>
	private void OnInitSuccuess()
	{
		Debug.Log("SDK Init Success");
		// The callback is not cleared here, so a repeated init-success message runs it again; the
		// toolbar and announcement requests follow it.
		if (mFinishEvent != null)
		{
			mFinishEvent();
		}
		ShowToolBar(ToolBarPlace.kToolBarMidLeft);
		GetAnnouncementInfo();
	}
	// 初始化失败
	private void OnInitFailed()
	{
		Debug.Log("SDK Init Failed");
		// An init failure ends the application instead of retrying.
		Application.Quit();
	}
	/// <summary>
	/// SDK是否处于登录状态
	/// </summary>
	public bool IsLogged()
	{
		if (mSDKUser == null)
		{
			return false;
		}
		return mSDKUser.isLogined();
	}
	// 登陆成功回调
	private void OnLoginSuccess()
	{
		// 获取渠道ID和token
		string userId = mSDKUser.getUserID();
		// The channel list is loaded once on first use and cached; OnLoginSuccess, LoginDirect and
		// OnChangeServerSuccess share it.
		if (mChannelList == null)
		{
			mChannelList = DataListManager.inst.GetDataList("Channel");
		}
		// The entry is looked up by the current channel ID; GetChannelName turns a null entry into
		// a fixed default name.
		Data s_channel = mChannelList.Get(mCurChannelID);

		CFG.last_logined_id = userId + "$" + GetChannelName(s_channel);
		ShowToolBar(ToolBarPlace.kToolBarMidLeft);
		Panel_Login loginPanel = UI.GetPanel<Panel_Login>();
		Debug.Log("Login Success " + CFG.last_logined_id);
		loginPanel.ContinueGame();
	}
	// 登陆成功回调
	private void OnHKLoginSuccess(string str)
	{
		// The login-success message only stores msg as the token; entering the game is left to
		// LoginDirect or the change-server path.
		mToken = str;
	}
	/// <summary>
	/// 直接游戏
	/// </summary>
	public void LoginDirect()
	{
		// 获取渠道ID和token
		string userId = mSDKUser.getUserID();
		// Same steps as OnLoginSuccess: build the login ID, show the toolbar, continue the game
		// from the login panel.
		if (mChannelList == null)
		{
			mChannelList = DataListManager.inst.GetDataList("Channel");
		}
		Data s_channel = mChannelList.Get(mCurChannelID);

		CFG.last_logined_id = userId + "$" + GetChannelName(s_channel);
		ShowToolBar(ToolBarPlace.kToolBarMidLeft);
		Debug.Log("ShowToolBar");
		Panel_Login loginPanel = UI.GetPanel<Panel_Login>();
		Debug.Log("Login Success " + CFG.last_logined_id);
		loginPanel.ContinueGame();
	}

	// 登陆失败回调
	private void OnLoginFailed()
	{
		Debug.Log("Login Failed");
	}
	// 登出成功回调
	private void OnLogoutSuccess()
	{
		Debug.Log("Logout Success");
		// After logout the client reconnects to the login server through GAME_REQ.
		GAME_REQ.RequestConnectToLogin();
	}
	private void OnLogoutFailed()
	{
		Debug.Log("Logout Failed");
	}
	private void OnExit()
	{
		Debug.Log("Game Exit");
		Application.Quit();
	}
    private void OnSwitchSuccess(string msg)
    {
        Debug.Log("Switch success ");
        // The token is replaced before reconnecting, so Token already reflects the new account
        // when the login request goes out.
        mToken = msg;
        GAME_REQ.RequestConnectToLogin();
    }

    private void OnSwitchFailed()
    {
        Debug.Log("Switch failed");
    }
	/// <summary>
	/// 显示浮标
	/// </summary>
	private void ShowToolBar(ToolBarPlace align)
	{
        // The enum value is passed as its integer in a GameParam; nothing is sent if the SDK lacks
        // the function.
        if (mSDKUser.isFunctionSupported("showToolBar"))
		{
			GameParam param = new GameParam((int)align);
            mSDKUser.callFuncWithParam("showToolBar", param);
		}
	}
	/// <summary>
	/// 隐藏浮标
	/// </summary>
	private void HideToolBar(ToolBarPlace align)
	{
        if (mSDKUser.isFunctionSupported("showToolBar"))
        {
            GameParam param = new GameParam((int)align);
            mSDKUser.callFuncWithParam("showToolBar", param);
        }
	}

	private void RecHideToolBar()
	{
        // Sends hideToolBar with no parameter when the SDK supports it.
        if (mSDKUser.isFunctionSupported("hideToolBar"))
        {
            mSDKUser.callFuncWithParam("hideToolBar", null);
        }
	}
	/// <summary>
	/// 执行登出动作
	/// </summary>
	/// <value><c>true</c> if this instance send logout; otherwise, <c>false</c>.</value>
	public bool Logout()
	{
		if (mSDKUser == null)
		{
			return false;
		}
        // True only when the logout request was sent; the result returns as a logout success or
        // failure code.
        if (mSDKUser.isFunctionSupported("logout"))
        {
			Debug.Log("Logout");
            mSDKUser.callFuncWithParam("logout", null);
            return true;
        }
        return false;
	}
    /// <summary>
    /// 进入用户中心
    /// </summary>
    public void EnterPlatform()
    {
		if (mSDKUser == null)
		{
			return;
		}
        if (mSDKUser.isFunctionSupported("enterPlatform"))
        {
            mSDKUser.callFuncWithParam("enterPlatform", null);
        }
    }
    /// <summary>
    /// 是否支持用户中心
    /// </summary>
    /// <returns></returns>
    public bool IsSupportUserCenter()
    {
        if (mSDKUser == null)
        {
            return false;
        }
        // Uses the same capability check as EnterPlatform, so a true result means EnterPlatform
        // will send its call.
        return mSDKUser.isFunctionSupported("enterPlatform");
    }

    /// <summary>
    /// 切帐号
    /// </summary>
	public void AccountSwitch()
	{
		if (mSDKUser == null)
		{
			return;
		}
        // The outcome comes back as a switch success or failure code, handled by OnSwitchSuccess
        // or OnSwitchFailed.
        if (mSDKUser.isFunctionSupported("accountSwitch"))
        {
            mSDKUser.callFuncWithParam("accountSwitch", null);
        }
	}
	// 根据传入的Data数据获取渠道名称
	public string GetChannelName(Data data)
	{
		// A null entry yields a fixed default name; otherwise the entry's "channel" field is
		// returned.
		if (data == null)
		{
			return "wanxin";
		}

		string retVal = data.GetString("channel");
		return retVal;
	}
	/// <summary>
	/// 通知Unity3D的回调
	/// </summary>
	/// <param name="msg">Message.</param>
	private void UserExternalCall(string msg)
	{
		Debug.Log("UserExternalCall(" + msg + ")");
		// The message must contain both "code" and "msg" keys or the dictionary indexer throws,
		// and code must be integer text for Convert.ToInt32.
		Dictionary<string, string> dictionary = GameUtil.stringToDictionary(msg);
		var code = Convert.ToInt32(dictionary["code"]);
		var param = dictionary["msg"];
		// Codes with an empty case, and any unknown code, are ignored.
		switch (code)
		{
			case (int)SyncState.kSyncStateForInitSuccess:
				OnInitSuccuess();
				break;
			case (int)SyncState.kSyncStateForInitFailure:
				OnInitFailed();
				break;
			case (int)SyncState.kSyncStateForLoginSuccess:
				OnHKLoginSuccess(param);
				break;
			// Failure, timeout and user cancel all share the one login-failure handler.
			case (int)SyncState.kSyncStateForLoginFailure:
			case (int)SyncState.kSyncStateForTimeout:
			case (int)SyncState.kSyncStateForUserCancel:
				OnLoginFailed();
				break;
			case (int)SyncState.kSyncStateForLogoutSuccess:
				OnLogoutSuccess();
				break;
			case (int)SyncState.kSyncStateForLogoutFailure:
				OnLogoutFailed();
				break;
			case (int)SyncState.kSyncStateForShowToolbar:
				break;
			case (int)SyncState.kSyncStateForExitSuccess:
				break;
			case (int)SyncState.kSyncStateForExitFailure:
				break;
			case (int)SyncState.kSyncStateForAccountChange:
				break;
			case (int)SyncState.kSyncStateForExitGame:
				OnExit();
				break;
			case (int)SyncState.kSyncStateForPay:
				break;
			case (int)SyncState.kSyncStateSwitchSuccess:
				OnSwitchSuccess(param);
				break;
			case (int)SyncState.kSyncStateSwitchFailure:
				OnSwitchFailed();
				break;
			case (int)SyncState.kSyncStateForSendCustomEvent:
				break;
			case (int)SyncState.kSyncStateForChangeServer:
                OnChangeServerSuccess(param);
                break;
            case (int)SyncState.kSyncStateforLogin:
				break;
			case (int)SyncState.kSyncStateToLogin:
				break;
            case (int)SyncState.kSyncStateChangeServer:
				// NOTE:如果在初始化的时候调用了更换服务器
                PLAYER.InitFinish = false;
                // With InitFinish cleared, OnChangeServerSuccess takes its first-pass branch and
                // shows the login panel instead of continuing the game.
                OnChangeServerSuccess(param);
                break;
            case (int)SyncState.kSyncStateToChangeServer:
                OnChangeServerSuccess(param);
                break;
			default:
				break;
		}
	}
	#endregion
	#region 事件追踪
	// 触发游戏在登陆时事件统计
	public void AdTrackingOnLogin(int uid, int serverId, string name, int level)
	{
		if (mSDKUser == null)
		{
			return;
		}
		// Any exception from the tracking call is swallowed, so the caller never sees a tracking
		// failure.
		try
		{
			Dictionary<string, string> client = new Dictionary<string, string>();
			client["User_Id"] = uid.ToString();
			client["Role_Id"] = serverId.ToString();
			client["Role_Name"] = name;
			client["Level"] = level.ToString();
			GameAdTracking.getInstance().onLogin(client);
		}
		catch (Exception)
		{
		}
	}
    // 提交相关信息
    // roleId->Number
    // roleName
    // serverId
    // serverName
    public void SubmitGameInfo(string type, int uid, string name, int level, 
        int serverId, string serverName, string createTime, string levelChange, int vip = 0, string partyName = "",float rest = 0)
    {
        if (mSDKUser == null)
        {
            return;
        }
        // Every value goes to the SDK as a string in one dictionary wrapped in a GameParam;
        // nothing is sent if the SDK lacks the function.
        if (mSDKUser.isFunctionSupported("submitLoginGameRole"))
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param["dataType"] = type;                           //1：创建角色 2：登录游戏
            param["roleId"] = uid.ToString();                   //角色ID（需是Number类型数值）
            param["roleName"] = name;                           //角色名称
            param["roleLevel"] = level.ToString();              //角色等级
            param["zoneId"] = serverId.ToString();              //分区ID（需要是Number类型数值）
            param["zoneName"] = serverName;                     //分区名称
            param["roleCTime"] = createTime;      //角色创建时间
            param["roleLevelMTime"] = levelChange;  //角色等级变化时间
            param["balance"] = "0" ;                 //角色拥有货币
            param["vipLevel"] = "0";              //玩家VIP等级(0为非VIP)
            param["partyName"] = "无";                   //角色所在帮派，如无帮派请传“无”
            Debug.Log("type " + type + " uid " + uid + " name " + name + " level " + level + " serverid " + serverId + " name " + serverName + " create " + createTime + " level change " + levelChange);
            GameParam gameParam = new GameParam(param);
            mSDKUser.callFuncWithParam("submitLoginGameRole", gameParam);
        }
    }
	public void GetAnnouncementInfo()
	{
        // Called from OnInitSuccuess after the toolbar is shown; nothing is sent if the function
        // is unsupported.
        if (mSDKUser.isFunctionSupported("getAnnouncementInfo"))
        {
            mSDKUser.callFuncWithParam("getAnnouncementInfo", null);
        }
	}
	/// <summary>
	/// 自定义事件的简易方式
	/// </summary>
	/// <param name="key">Key.</param>
	public void SendCustomEvent(string key, string value = null)
	{
        // The key is logged even when the SDK is not initialized; value may be null and is stored
        // as such.
        Debug.Log("SendCustomEvent:" + key);
		if (mSDKUser == null)
		{
			return;
		}
        if (mSDKUser.isFunctionSupported("sendCustomEvent"))
		{
			Dictionary<string, string> param = new Dictionary<string, string>();
			param["key"] = key;
			param["value"] = value;
			GameParam gameParam = new GameParam(param);
            mSDKUser.callFuncWithParam("sendCustomEvent", gameParam);
		}
	}

	#endregion

	/// <summary>
	/// 当前是否为港台版
	/// </summary>
	/// <returns></returns>
	public bool IsHKChannel()
	{
        // True for exactly two channel IDs and false otherwise, including before InitSDK sets the
        // channel.
        return mCurChannelID == "800075" || mCurChannelID == "800076";
	}
	#region 错误信息分析
	/// <summary>
	/// 初始化错误记录类
	/// </summary>
	public void InitCrash()
	{
		mSDKCrash = GameCrash.getInstance();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// setLogging receives an empty filter and a lines value of 300.
		dictionary["filter"] = string.Empty;
		dictionary["lines"] = "300";
		GameParam param = new GameParam(dictionary);
		mSDKCrash.callFuncWithParam("setLogging", param);
	}
	public void setUserIdentifier(string identifier)
	{
		Debug.Log("setUserIdentifier " + identifier);
		// Each crash method logs first and becomes a no-op until InitCrash has set the handle.
		if (mSDKCrash == null) { return; }
		mSDKCrash.setUserIdentifier(identifier);
	}
	public void reportException(string message, string exception)
	{
		Debug.Log("reportException " + message + " exce " + exception);
		if (mSDKCrash == null) { return; }
		mSDKCrash.reportException(message, exception);
	}
	public void leaveBreadcrumb(string bread)
	{
		Debug.Log("leaveBreadcrumb " + bread);
		if (mSDKCrash == null) { return; }
		mSDKCrash.leaveBreadcrumb(bread);
	}
	#endregion
	#region 登陆支付
	// yap初始化
	public void InitYAP()
	{
		mSDKYAP = GameIAP.getInstance();
		// As with the user listener, payment results reach this class only through the method name
		// given here.
		mSDKYAP.setListener(this, "IAPExternalCall");
        curPluginID = string.Empty;
	}
	// 支付外部调用统一回调
	private void IAPExternalCall(string msg)
	{
		// Payment messages use the same code and msg format as UserExternalCall; unknown codes are
		// ignored.
		Dictionary<string, string> dictionary = GameUtil.stringToDictionary(msg);
		var code = Convert.ToInt32(dictionary["code"]);
		var param = dictionary["msg"];
		switch (code)
		{
			case (int)IAPSyncState.kPaySuccess:
				OnYapSuccess();
				break;
			case (int)IAPSyncState.kPayFailed:
				OnYapFailed();
				break;
			case (int)IAPSyncState.kPayCancel:
				OnYapCancel();
				break;
			case (int)IAPSyncState.kPayTimeout:
				OnYapTimeout();
				break;
			case (int)IAPSyncState.kPayInfoNotFull:
				OnYapnfoNotFull();
				break;
			case (int)IAPSyncState.kPayProcessing:
				OnYapProcessing();
				break;
			default:
				break;
		}
	}
	// yap成功回调
	private void OnYapSuccess()
	{
		// Every payment result handler closes the spinner opened by YapForProduct and shows a
		// localized floating message; only success goes on to report the order.
		UI.ReleaseWait();
		UI.FloatingBox(TEXT.MESSAGE("PayCommitSuc"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
		SendOrderId();
	}
	// yap失败回调
	private void OnYapFailed()
	{
		UI.ReleaseWait();
		UI.FloatingBox(TEXT.MESSAGE("PayCommitFailed"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
	}
	// yap取消回调
	private void OnYapCancel()
	{
		UI.ReleaseWait();
		UI.FloatingBox(TEXT.MESSAGE("PayCancel"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
	}
	// yap超时回调
	private void OnYapTimeout()
	{
		UI.ReleaseWait();
		UI.FloatingBox(TEXT.MESSAGE("PayTimeout"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
	}
	// yap参数不足回调
	private void OnYapnfoNotFull()
	{
		UI.ReleaseWait();
		UI.FloatingBox(TEXT.MESSAGE("PayInfoNotFull"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
	}
	// 调起回调
	private void OnYapProcessing()
	{
		UI.ReleaseWait();
		UI.FloatingBox(TEXT.MESSAGE("PayProcessing"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
	}
	/// <summary>
	/// 获取YAP订单ID
	/// </summary>
	/// <returns>The order identifier.</returns>
	public string GetOrderId()
	{
		string retVal = mSDKYAP.getOrderId(curPluginID);
		return retVal;
	}
    public void ResetPayState()
    {
        // Before InitYAP this does nothing; otherwise it closes any spinner and resets the SDK pay
        // state.
        if (mSDKYAP == null){ return; }
        UI.ReleaseWait();
        mSDKYAP.resetPayState();
    }
	// 发送获得的token到vip后台
	private void SendOrderId()
	{
		// mManager is set by InitSDK; the order ID is read under curPluginID, the same ID
		// payForProduct used.
		mManager.SendOrderId(mSDKYAP.getOrderId(curPluginID));
	}
	/// <summary>
	/// 提交支付
	/// </summary>
	public void YapForProduct(string productId, string productName, int productPrice, string serverId, int restDiamond, 
                              string playerName = "", int playerId = 0, int playerLevel = 0, int buyCnt = 1, string coinName = "Diamond", int rate = 10)
	{
		// The steps run in order: log the payment event, reset any earlier pay state, build the
		// request, open the spinner, then pay.
		Singleton<SDKUtil>.inst.SendCustomEvent("enter_payment");

		// 支付重置
		ResetPayState();
		Dictionary<string, string> param = new Dictionary<string, string>();
		param["Product_Price"] = productPrice.ToString();
		param["Product_Id"] = productId;
		param["Product_Name"] = productName;
		param["Product_Desc"] = productName;
		param["Product_Count"] = buyCnt.ToString();
		param["Coin_Name"] = coinName;
		param["Coin_Rate"] = rate.ToString();
		param["Yap_Type"] = yapType;
		param["Server_Id"] = serverId;
		// Zero or empty arguments fall back to the current actor, e.g. playerId 0 sends
		// PLAYER.CurrentActorInfo.uid, so CurrentActorInfo must exist whenever a fallback is
		// taken.
		if (playerId != 0)
		{
			param["Role_Id"] = playerId.ToString();
		}
		else
		{
			param["Role_Id"] = PLAYER.CurrentActorInfo.uid.ToString();
		}
        if (playerName != string.Empty)
        {
    		param["Role_Name"] = playerName;
        }
        else
		{
			param["Role_Name"] = PLAYER.CurrentActorInfo.name;
		}

		if (playerLevel != 0)
        {
            param["Role_Grade"] = playerLevel.ToString();
		}
		else
		{
			param["Role_Grade"] = PLAYER.CurrentActorInfo.level.ToString();
		}

        param["Role_Balance"] = restDiamond.ToString();
		param["Server_Name"] = PLAYER.GameServerName;
		param["Party_Name"] = "无";
        // The VIP level is "0" when there is no current actor.
        if (PLAYER.CurrentActor != null)
        {
            param["Vip_Level"] = PLAYER.CurrentActor.VipLevel.ToString();
        }
        else
        {
            param["Vip_Level"] = "0";
        }
        // EXT carries PLAYER.IDFA with the order.
        param["EXT"] = PLAYER.IDFA;
		if (mSDKYAP == null)
		{
			return;
		}
		Debug.Log("Product_Price " + productPrice + " Product_Id "+ productId + " Product_Name "+ productName + " Product_Count "+ buyCnt + " Coin_Name " + coinName + " Coin_Rate " + rate + " Server_Id " + serverId + " Role_Id "+ param["Role_Id"] + " Role_Name "+ param["Role_Name"] + " Role_Grade "+ param["Role_Grade"] + " Role_Balance " + ""+restDiamond + " EXT "+ param["EXT"]);

		if (mSDKYAP == null)
		{
			return;
		}
		// 调起转圈等待
		UI.Wait(true);
        // The spinner opened just before stays up until an IAP result handler or ResetPayState
        // releases it.
        mSDKYAP.payForProduct(param, curPluginID);
	}
	#endregion
}
