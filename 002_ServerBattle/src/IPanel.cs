using UnityEngine;
using System;
using DataProperty;
using Share;

public class IPanel : MonoBehaviour
{
	protected Transform m_transform;
	private bool m_isVisible;
	private UIPanel m_panel;
	private DataList mDisableJoyList;

	protected FADE.State m_fadeState;
	public Widget_MessageLine messageLine;

	private bool m_isInvalidate = true;

	public bool isFinish = false;

    [Tooltip("是否启用iPhoneX两侧黑边")]
    public bool UseIPhoneXMask = false;

	public Action OnCloseEvent;

    void Awake()
	{
		m_panel = this.gameObject.GetComponent<UIPanel> ();
		m_transform = gameObject.transform;
		OnAwake ();
        AutoAdapter();        
    }

    /// <summary>
    /// 启用淡入淡出效果
    /// </summary>
    /// <param name="fadeInTime">淡进时间</param>
    /// <param name="fadeOutTime">淡出时间</param>
    protected void EnableFade(float fadeInTime = 0.2f, float fadeOutTime = 0.1f)
	{
		if (m_fadeState == null) {
			m_fadeState = new FADE.State();
		}
		m_panel.alpha = 0f;
		m_fadeState.Init (fadeInTime, fadeOutTime);
	}

	void Start()
	{
		OnStart ();
	}

	void OnDestroy()
	{
		Destroy();
	}

	void Destroy()
	{
		UI.PopPanel (this);
		UI.RemovePanel<IPanel> (this);
	}

	void Update()
	{
		if (m_fadeState != null) {
			m_fadeState.Process(Time.deltaTime);
		}

		CheckValidate ();

		OnUpdate ();
	}

	private void CheckValidate()
	{
		if (m_isInvalidate) {
			OnInvalidate ();
			m_isInvalidate = false;
		}
	}

	private Vector2 m_ShowPosition = Vector2.zero;

	public void SetVisible(bool isVisible, bool isForced = false, bool donotPopStack = false)
	{
		if (m_isVisible != isVisible || isForced) {
			m_isVisible = isVisible;
			if(m_isVisible) {
				SetHide(false);
				if(m_fadeState != null) {
					m_fadeState.BeginFadeIn(delegate(float ratio) {
						m_panel.alpha = ratio;
						OnFadeIn(ratio);
					});
				}

				if (this.CheckDisableJoystick(this.gameObject.name))
				{
					this.HideJoystick();
				}
				UI.PushPanel(this);
				OnOpen();
			}
			else {
				if(!donotPopStack) {
					UI.PopPanel(this);
				}

#if UNITY_IPHONE
				if (gameObject.name.Equals("Panel_Trade"))
				{
					SetHide(true);
					OnClose();
				}
#endif
				bool isImmediately = true;
				if(m_fadeState != null) {
					isImmediately = false;
					m_fadeState.BeginFadeOut(delegate(float ratio) {
						m_panel.alpha = 1.0f - ratio;
						OnFadeOut(ratio);
						if(ratio >= 1.0f) {
							SetHide(true);
							OnClose();
							EnableJoystick();
						}
					});
				}
				if (isImmediately){
					SetHide(true);
					OnClose();
					EnableJoystick();
				}
			}
		}
	}

   

	public bool IsVisible()
	{
		return m_isVisible;
	}

	public void Invalidate()
	{
		m_isInvalidate = true;
	}

	protected UIPanel GetUIPanel()
	{
		return m_panel;
	}

	protected void SetHide(bool isHide)
	{
		if(isHide) {
			m_transform.localPosition = UI.HidePosition;
			gameObject.SetActive(false);

			if(OnCloseEvent != null)
			{
				OnCloseEvent();
				OnCloseEvent=null;
			}
		}
		else {
			m_transform.localPosition = m_ShowPosition;
			gameObject.SetActive(true);
		}
	}

	protected void SetShowPosition(Vector2 position)
	{
		m_ShowPosition = position;
	}

	protected void SetShowPosition_Top()
	{
		m_ShowPosition = GetTop(UI.GetRootPanel()) - GetTop();
	}

	protected void SetShowPosition_TopRigth()
	{
		m_ShowPosition = GetTopRight(UI.GetRootPanel()) - GetTopRight();
	}

	protected void SetShowPosition_Bottom()
	{
		m_ShowPosition = GetBottom(UI.GetRootPanel()) - GetBottom();
	}

	protected void SetShowPosition_Left()
	{
		m_ShowPosition = GetLeft(UI.GetRootPanel()) - GetLeft();
	}

	protected void SetShowPosition_Right()
	{
		m_ShowPosition = GetRight(UI.GetRootPanel()) - GetRight();
	}

	protected void SetShowPosition_BottomRight()
	{
		m_ShowPosition = GetBottomRight(UI.GetRootPanel()) - GetBottomRight();
	}

	protected void SetShowPosition_BottomLeft()
	{
		m_ShowPosition = GetBottomLeft(UI.GetRootPanel()) - GetBottomLeft();
	}

	public Vector2 GetTopLeft()
	{
		return GetTopLeft(m_panel);
	}

	public Vector2 GetTopRight()
	{
		return GetTopRight(m_panel);
	}

	public Vector2 GetBottomLeft()
	{
		return GetBottomLeft(m_panel);
	}

	public Vector2 GetBottomRight()
	{
		return GetBottomRight(m_panel);
	}

	public Vector2 GetTop()
	{
		return GetTop(m_panel);
	}

	public Vector2 GetBottom()
	{
		return GetBottom(m_panel);
	}

	public Vector2 GetRight()
	{
		return GetRight(m_panel);
	}

	public Vector2 GetLeft()
	{
		return GetLeft(m_panel);
	}

	static public Vector2 GetTopLeft(UIPanel panel)
	{
		return GetLeft(panel) + GetTop(panel);
	}

	static public Vector2 GetTopRight(UIPanel panel)
	{
		return GetRight(panel) + GetTop(panel);
	}

	static public Vector2 GetBottomLeft(UIPanel panel)
	{
		return GetLeft(panel) + GetBottom(panel);
	}

	static public Vector2 GetBottomRight(UIPanel panel)
	{
		return GetRight(panel) + GetBottom(panel);
	}

	static public Vector2 GetLeft(UIPanel panel)
	{
		Vector2 offset = Vector2.zero;
		
		if(panel != null) {
			Vector4 clip = panel.finalClipRegion;
			offset.x = clip.x - panel.finalClipRegion.z * 0.5f;
		}
		return offset;
	}
	
	static public Vector2 GetRight(UIPanel panel)
	{
		Vector2 offset = Vector2.zero;
		
		if(panel != null) {
			Vector4 clip = panel.finalClipRegion;
			offset.x = clip.x + panel.finalClipRegion.z * 0.5f;
		}
		return offset;
	}
	
	static public Vector2 GetTop(UIPanel panel)
	{
		Vector2 offset = Vector2.zero;
		
		if(panel != null) {
			Vector4 clip = panel.finalClipRegion;
			offset.y = clip.y + panel.finalClipRegion.w * 0.5f;
		}
		return offset;
	}
	
	static public Vector2 GetBottom(UIPanel panel)
	{
		Vector2 offset = Vector2.zero;
		
		if(panel != null) {
			Vector4 clip = panel.finalClipRegion;
			offset.y = clip.y - panel.finalClipRegion.w * 0.5f;
		}
		return offset;
	}

	public void ShowMessage(string message,bool useFadeIn)
	{
		messageLine.ShowMessage (message,useFadeIn);
	}
	
	public void ShowMessage_Delay(float time,string message,float showtime, string soundpath, string ico)
	{
		Widget_MessageLine wmsg = UI.CreateObjectItem<Widget_MessageLine>(this.transform);
		wmsg.OnInit ();
		StartCoroutine (wmsg.ShowMessage_Delay(time, message,showtime, soundpath, ico));
	}
	//-----------------------------------------
	public void SetDepth(int depth)
	{
		GetComponent<UIPanel>().depth = depth;

		OnSetDepth ();
	}

	private bool CheckDisableJoystick(string name)
	{
		
		bool flag = false;
		if (this.mDisableJoyList == null)
		{
			this.mDisableJoyList = DataListManager.inst.GetDataList("DisableJoy");
		}
		for (int i = 0; i < this.mDisableJoyList.Count; i++)
		{
			Data data = this.mDisableJoyList.GetByIndex(i);
			if (data.GetString("ui") == name)
			{
				flag = true;
				Panel_PlayerInfoSimple panelInfo=UI.GetPanel<Panel_PlayerInfoSimple>();
				panelInfo.function.setEff(false);
				break;
			}
		}
		
		return flag;
		
	}
	private void HideJoystick()
	{
		PLAYER.DisableJoystick(false);
	}

	private void EnableJoystick()
    {
       if(UI.CheckIdleMode()&&!PLAYER.Joystick.enable)
        {
        	Panel_Joystick panel=UI.GetPanel<Panel_Joystick>();
        	panel.SetVisible(true, false, false);
        	panel.Enable=true;


			if(Singleton<MapManager>.inst.PVPType==Util.PVPType.None)
            {
				if(!PLAYER.IsInDungeonMode())
				{
                	UI.GetPanel<Panel_PlayerInfoSimple>().function.setEff(true);
				}
            }
       	}
	}

    /// <summary>
    /// 關閉
    /// </summary>
	public virtual void OnButtonClose() {
		SetVisible (false);
	}

	//-----------------------------------
	// Virtual Function
	//-----------------------------------
	protected virtual void OnAwake() {
		
	}

	protected virtual void OnStart() {

	}

	protected virtual void OnOpen() {
		
	}
	
	protected virtual void OnClose() {

	}

	protected virtual void OnFadeIn(float ratio) {
		
	}

	protected virtual void OnFadeOut(float ratio) {

	}

	protected virtual void OnInvalidate() {

	}

	protected virtual void OnUpdate() {

	}

	protected virtual void OnSetDepth() {
		
	}

	public virtual void CloseAll()
	{
		SetVisible(false);
	}

	public static Vector3 GetScrConstraintOffset(Vector2 dir, float halfScrHeight, Transform target, Vector2 size)
	{
		Vector3 offset = Vector2.zero;
		float yA;
		float yB;
		float yD;
		float yC;
		if (dir.x > 0 && dir.y > 0)
		{
			yA = size.y - (halfScrHeight + (target.localPosition.y < 0 ? Mathf.Abs(target.localPosition.y) : -target.localPosition.y));
			offset.y = size.y - (yA > 0 ? yA : 0);
		}
		else if (dir.x < 0 && dir.y < 0)
		{
			offset.x = -size.x;
			yB = size.y - (halfScrHeight + (target.localPosition.y > 0 ? Mathf.Abs(target.localPosition.y) : target.localPosition.y));
			offset.y = yB > 0 ? yB : 0;
		}
		else if (dir.x > 0 && dir.y < 0)
		{
			yD = size.y - (halfScrHeight + (target.localPosition.y > 0 ? Mathf.Abs(target.localPosition.y) : target.localPosition.y));
			offset.y = (yD > 0 ? yD : 0);
		}
		else if (dir.x < 0 && dir.y > 0)
		{
			offset.x = -size.x;
			yC = size.y - (halfScrHeight + (target.localPosition.y < 0 ? Mathf.Abs(target.localPosition.y) : -target.localPosition.y));
			offset.y = size.y - (yC > 0 ? yC : 0);
		}
		return offset;
	}

	public static GameObject CreateEff(string effPath, Transform parent)
	{
		GameObject go = Singleton<ResManager>.inst.ResLoad(effPath, typeof(GameObject)) as GameObject;
		GameObject obj;
		obj = GameObject.Instantiate(go) as GameObject;
		Vector3 pos = obj.transform.localPosition;
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = pos;
		obj.transform.localScale = new Vector3(1, 1, 1);
		return obj;
	}

    private void AutoAdapter()
    {
        UnityEngine.RectTransform rectTransform = this.transform as UnityEngine.RectTransform;
        if (this.UseIPhoneXMask)
        {
            //添加黑塊腳本
            GameObject obj = new GameObject();
            obj.name = "_iphoneXMask";
            obj.transform.parent = this.transform;
            obj.layer = LayerMask.NameToLayer("UI");
            UISprite sprite = obj.AddComponent<UISprite>();

            sprite.color = Color.black;
            UI.UpdateItemIconSprite(sprite, "fashion1", "edge_bg");
            sprite.SetDimensions((int)(CFG.UIRoot.activeHeight * CFG.CameraRatio * 2), CFG.UIRoot.activeHeight * 2);
            sprite.depth = -1;

            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;            
        }
    }
}
