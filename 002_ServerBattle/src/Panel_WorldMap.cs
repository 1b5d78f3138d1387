/*
 * Shows the world map, where the player picks an area mark and then a map to travel to. On awake
 * it reads the Zone table, keeps zones with AreaID above 0 whose mapLv the player's level meets,
 * groups them by AreaID, and loads each mark's textures. On a left mouse-down it casts a ray
 * through the PolygonButtons: mark 9 opens a PVP entry confirmation, and any other unlocked mark
 * opens a submenu listing that area's maps. Picking a map runs WorldMapInfo.Wrap and then the
 * panel's WrapToMap coroutine, which sets PLAYER's travel target, puts the actor into the WRAP
 * state and hides the panel.
 */
using UnityEngine;
using Util;
using System.Collections;
using System.Collections.Generic;
using Share;
using DataProperty;

/// <summary>
/// Wraps one Zone table row and reads its columns on demand, so every property reflects the row as
/// it is now.
/// </summary>
class WorldMapInfo{
    private Data m_Data;

    public static bool isGuide = false;

    public WorldMapInfo(Data data){
        this.m_Data = data;
    }
    public int ID { get { return m_Data.ID; } }
    public string Name { get { return m_Data.GetString("mapName"); } }
    public int AreaID { get { return m_Data.GetInt("AreaID"); } }
    public string AreaName { get { return m_Data.GetString("AreaName"); } }

    /// <summary>
    /// Checks run in order: a map with PVPType above 0 needs a camp, and the current zone is
    /// refused. Only when both pass is auto quest commit turned off and travel started.
    /// </summary>
    public void Wrap(){
        int pvpType = m_Data.GetInt("PVPType");
        if (CampManager.CurCamp == null && pvpType > 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoCamp"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        if (ID == MapManager.inst.zoneID)
        {
            UI.FloatingBox(TEXT.MESSAGE("CantMove"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        PLAYER.AutoCommitQuest = false;
        Panel_WorldMap panel = UI.GetPanel<Panel_WorldMap>();
        // WorldMapInfo is not a MonoBehaviour, so the coroutine is started on the panel, and the
        // panel runs the remaining checks after a short delay.
        panel.StartCoroutine(panel.WrapToMap(this.ID));
    }
}

public class Panel_WorldMap : IPanel
{
    /// <summary>
    /// Mark number that opens the PVP confirmation instead of a submenu. It matches mTextrueNames
    /// index 8, "PVP2", which loads onto Map_9.
    /// </summary>
    private const int PVP2Map = 9;
    /// <summary>
    /// 地图里可以点击的标记,当鼠标点到上面的时候会显示闪光
    /// </summary>
    UITexture[] checkMarkAry;
    /// <summary>
    /// 射线与标记点的碰撞检测工具
    /// </summary>
    PolygonButton[] buttonAry;
    /// <summary>
    /// 黑暗遮罩
    /// </summary>
    GameObject bg_texture;
    /// <summary>
    /// 子菜单
    /// </summary>
    GameObject subMenu;
    /// <summary>
    /// 子菜单背景
    /// </summary>
    UISprite MenuBg;
    /// <summary>
    /// 子菜单关闭按钮
    /// </summary>
    UISprite MenuClose;
    /// <summary>
    /// 区域id转 {该区域下的地图列表}的字典
    /// </summary>
    Dictionary<int, List<WorldMapInfo>> mapDic = new Dictionary<int, List<WorldMapInfo>>();
    /// <summary>
    /// 用于显示某个子菜单下有哪些地图
    /// </summary>
    List<WorldMapInfo> mapList;
    /// <summary>
    /// 人物头像标记
    /// </summary>
    UITexture icon;
    /// <summary>
    /// 雾
    /// </summary>
    private Transform Wu;
    /// <summary>
    /// 雾的等级达成标记
    /// </summary>
    private Transform Wu_Level;
    /// <summary>
    /// 地图背景
    /// </summary>
    private Transform LabBg;

    /// <summary>
    /// 阵营战开启时间
    /// </summary>
    private UILabel mCampBattleStart;

    /// <summary>
    /// 地图名称资源队列,按地图索引号(从1开始)对应,空串表示不加载
    /// </summary>
    string[] mTextrueNames;

    /// <summary>
    /// 进入PVP地图的确认框
    /// </summary>
    private IPanel PVP2ConfirmPanel;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        base.EnableFade(0.35f, 0.25f);

        // Both arrays are indexed by the same i in OnUpdate, so the i-th PolygonButton must belong
        // to the i-th UITexture, whose name gives the mark number.
        buttonAry = base.transform.GetComponentsInChildren<PolygonButton>();
        checkMarkAry = base.transform.GetComponentsInChildren<UITexture>();

        mCampBattleStart = transform.FindChild("Label_CampBattleStart").GetComponent<UILabel>();
        
        subMenu = base.transform.Find("SubMenu").gameObject;
        subMenu.SetActive(false);
        icon = base.transform.Find("Icon").GetComponent<UITexture>();

        MenuBg = base.transform.Find("SubMenu/bg").GetComponent<UISprite>();
        MenuClose = base.transform.Find("SubMenu/Sprite_CloseMenu").GetComponent<UISprite>();

        Wu = base.transform.Find("Tex_wu");
        Wu_Level = base.transform.Find("Tex_wu_Level");
        LabBg = base.transform.Find("Lab_bg");

        UIEventListener.Get(base.transform.Find("Sprite_Close").gameObject).onClick = OnClick_Close;
        UIEventListener.Get(MenuClose.gameObject).onClick = OnClick_CloseMenu;

        // The level filter runs only here, so mapDic holds the maps unlocked at the player's level
        // when the panel woke.
        DataList list = DataListManager.inst.GetDataList("Zone");  //从Zone表中获取地图相关列表
        int count = 0;
        //从list中取得符合条件的地图(区域id大于0并且玩家等级达到了可选等级)
        foreach (var pair in list)
        {
            Data map = pair.Value;
            if (map != null && map.GetInt("AreaID") > 0 && PLAYER.CurrentActorInfo.level >= map.GetInt("mapLv"))
            {
                var mapInfo = new WorldMapInfo(map);
                this.AddMapInfo(mapInfo);
                count++;
            }
        }

        // Index i feeds Map_(i+1) and Wu_(i+1). For example, index 0, "senlin", loads "senlin"
        // onto Map_1 and "senlin_wu" onto Wu_1. Indices 5 and 6 are empty, so Map_6 and Map_7 keep
        // their materials.
        mTextrueNames = new string[] { "senlin", "rycb1", "bskd", "xianhua", "zhucheng", string.Empty, string.Empty, "rycb", "PVP2", "zhucheng1" };
        //与地图资源关联加载
        InitTexture();
    }
    /// <summary>
    /// 将地图名称资源给读取出来
    /// </summary>
    private void InitTexture()
    {
        int len = mTextrueNames.Length;
        for (int i = 0; i < len; ++i)
        {
            if (string.IsNullOrEmpty(mTextrueNames[i])) continue;   //如果地图对应资源名称没有,那不显示标识
            // Every non-empty entry requires both a Map_N child and a Wu_N child under Tex_wu to
            // exist, or the GetComponent call fails on a null transform.
            transform.FindChild("Map_" + (i + 1)).GetComponent<UITexture>().material = Singleton<ResManager>.inst.ResLoad("UI/Texture/WorldMap/" + mTextrueNames[i], typeof(Material)) as Material;
            Wu.FindChild("Wu_" + (i + 1)).GetComponent<UITexture>().material = Singleton<ResManager>.inst.ResLoad("UI/Texture/WorldMap/" + mTextrueNames[i] + "_wu", typeof(Material)) as Material;
        }
        //加载大地图底图
        transform.Find("Texture").GetComponent<UITexture>().mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/WorldMap/new_world_map", typeof(Texture)) as Texture;
    }
    /// <summary>
    /// 按区域id将地图加入子菜单
    /// </summary>
    /// <param name="mapInfo"></param>
    void AddMapInfo(WorldMapInfo mapInfo)
    {
        // Keys are AreaIDs, which are also the mark numbers parsed in OnUpdate. Each list keeps
        // the Zone table's order, and that order becomes the submenu order.
        if (mapDic.ContainsKey(mapInfo.AreaID))
        {
            mapDic[mapInfo.AreaID].Add(mapInfo);
        }
        else
        {
            var list = new List<WorldMapInfo>();
            list.Add(mapInfo);
            mapDic.Add(mapInfo.AreaID, list);
        }
    }
    private void InitSubMenu()
    {
        // Whenever two adjacent buttons are out of order by the number after "mapBtn", the earlier
        // one moves to the end and the scan restarts. For example, mapBtn2 followed by mapBtn1
        // becomes mapBtn1, mapBtn2. The scan ends with child i named mapBtn(i+1), which
        // OnMapBtnClick relies on.
        for (int i = 1; i < subMenu.transform.Find("Grid").childCount; i++)
        {
            //对按钮按编号进行大小排序
            if (ZALVEROUtil.ToInt(subMenu.transform.Find("Grid").GetChild(i - 1).name.Replace("mapBtn", "")) > ZALVEROUtil.ToInt(subMenu.transform.Find("Grid").GetChild(i).name.Replace("mapBtn", "")))
            {
                subMenu.transform.Find("Grid").GetChild(i - 1).SetAsLastSibling();  //按钮按编号大小进行排序
                i = 0;
            }
        }
        //弹出子菜单
        SOUND.PlaySound("Sound/system/skill_window_close");
        // The menu starts 550 units up and tweens down to zero over 0.2 seconds.
        subMenu.transform.localPosition = new Vector2(0, 550);
        // The background is 75 units per map plus 75, so 3 maps give a height of 300.
        MenuBg.height = mapList.Count * 75 + 75;
        // The close button's y uses integer division. With 3 maps it is 1*75 + 1*37 + 3.5 = 115.5,
        // and with 4 maps it is 150 + 0 + 3.5 = 153.5.
        MenuClose.transform.localPosition = new Vector2(237, mapList.Count / 2 * 75 + (mapList.Count % 2) * 37 + 3.5f); 
        subMenu.SetActive(true);
        TweenPosition.Begin(subMenu.gameObject, 0.2f, Vector2.zero);
        UIGrid grid = subMenu.transform.Find("Grid").GetComponent<UIGrid>();
        // Button i shows mapList[i]. An area can list no more maps than Grid has children.
        for (int i = 0; i < mapList.Count; ++i)
        {
            Transform btn = grid.transform.GetChild(i);
            btn.gameObject.SetActive(true);
            UILabel lb = btn.GetComponentInChildren<UILabel>();
            lb.text = mapList[i].Name;
            UIEventListener.Get(btn.gameObject).onClick = OnMapBtnClick;
        }
        // The unused buttons up to the fourth are hidden so stale names from a previous area do
        // not show.
        for (int i = mapList.Count; i < 4; ++i)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        grid.Reposition();
        if (Panel_WorldMap.GuideDoneList.Done != null)
        {
            Panel_WorldMap.GuideDoneList.Done();
        }
    }
    void OnMapBtnClick(GameObject go)
    {
        // Only the last character of the name is read, so button numbers must be single digits.
        // For example, mapBtn3 gives index 3 and selects mapList[2].
        int index = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
        mapList[index - 1].Wrap();
        //无论是否达成传送条件,一点击地图按钮都去掉子菜单上的遮罩
        if (Panel_WorldMap.GuideDoneList.Done != null)
        {
            Panel_WorldMap.GuideDoneList.Done();
        }
    }
    protected override void OnUpdate()
    {
        // Clicks are ignored while the submenu is open or the PVP confirmation is still active.
        if (Input.GetMouseButtonDown(0))
        {
            if (!subMenu.activeSelf)
            {
                if (PVP2ConfirmPanel == null || !PVP2ConfirmPanel.gameObject.activeSelf)
                {
                    Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);

                    // The two branches below differ only in scope. When the guide mask is visible,
                    // only mark 0 is tested. Marks that miss the ray lose their highlight.
                    for (int i = 0; i < buttonAry.Length; ++i)
                    {
                        //If 没有开启新手引导
                        if (!UI.GetPanel<Panel_GuideMask>().IsVisible())
                        {
                            if (buttonAry[i].CheckClick(ray))
                            {
                                // The mark number is the text after the last '_'. For example,
                                // "Map_3" gives 3. int.Parse throws if that suffix is not numeric.
                                string[] str = checkMarkAry[i].name.Split('_');
                                string value = str[str.Length - 1];
                                int key = (int.Parse(value));
                                if (key == PVP2Map)//进入pvp
                                {
                                    // If check 122 fails, the method returns at once, and no later
                                    // marks are tested this frame.
                                    if (!Util.Verification.Verify(122, PLAYER.CurrentActor,null))
                                    {
                                        UI.FloatingBox(TEXT.MESSAGE("PVPEnterLimit"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                                        return;
                                    }
                                    string tips = TEXT.MESSAGE("PVPEnter");
                                    // The returned panel is kept so that OnUpdate ignores map
                                    // clicks while it stays active.
                                    PVP2ConfirmPanel = UI.MessageBoxInfo1(tips, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxEnterCallback);
                                }
                                else if (mapDic.ContainsKey(key))
                                {
                                    // Marks whose area is absent from mapDic (locked areas) do
                                    // nothing when clicked.
                                    checkMarkAry[i].enabled = true;
                                    mapList = mapDic[key];
                                    this.InitSubMenu();
                                }
                            }
                            else
                                checkMarkAry[i].enabled = false;
                        }
                        else if (i < 1)//开启新手引导时只响应第一个标记
                        {
                            if (buttonAry[i].CheckClick(ray))
                            {
                                string[] str = checkMarkAry[i].name.Split('_');
                                string value = str[str.Length - 1];
                                int key = (int.Parse(value));
                                if (key == PVP2Map)//进入pvp
                                {
                                    if (!Util.Verification.Verify(122, PLAYER.CurrentActor,null))
                                    {
                                        UI.FloatingBox(TEXT.MESSAGE("PVPEnterLimit"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                                        return;
                                    }
                                    string tips = TEXT.MESSAGE("PVPEnter");
                                    PVP2ConfirmPanel = UI.MessageBoxInfo1(tips, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxEnterCallback);
                                }
                                else if (mapDic.ContainsKey(key))
                                {
                                    checkMarkAry[i].enabled = true;
                                    mapList = mapDic[key];
                                    this.InitSubMenu();
                                }
                            }
                            else
                                checkMarkAry[i].enabled = false;
                        }
                       
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only a yes answer with at least one ticket card travels. Unlike WrapToMap, it also clears
    /// the treasure-hunt state and the current quest.
    /// </summary>
    private void MsgBoxEnterCallback(bool isYes)
    {
        if (isYes)
        {
            CardInfo ticketCardInfo = PLAYER.GetCardByID(PVPExpManager.Inst.TicketId);
            if (ticketCardInfo != null && ticketCardInfo.pileNum > 0)
            {
                // The destination is chosen from the player's level, not from the clicked mark.
                PLAYER.WrapToWorldMapIndex = PVPExpManager.Inst.GetSuitableMapId(PLAYER.CurrentActorInfo.level);//获得适合角色的pvp地图
                PLAYER.isAutoPathfinding = 0;
                PLAYER.autoPFTarget = string.Empty;
                PLAYER.autoPFType = -1;
                QuestManager.FindTreasureState = false;
                PLAYER.CurrentActorInfo.WrapInfo = Actor_Info.QuestWrapStatus.Start;
                PLAYER.CurrentActor.ChangeState(CharacterState.WRAP);
                PLAYER.curQuestInfo = null;
                this.SetVisible(false, false, false);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("PVPExpTicketNotEnough"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }
    }
    protected override void OnOpen()
    {
        icon.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/pc/" + PLAYER.CurrentActorInfo.hudIcon, typeof(Material)) as Material;
        // The returned value is the AreaID key, which doubles as the mark number.
        int curMapIdx = GetCurMapIdx();//获取当前地图的索引

        // GetCurMapIdx returns -1 when the current zone is in no unlocked region, and then no
        // mark is highlighted.
        if (curMapIdx > 0)
        {
            // The icon is re-parented under the sprite of the mark at curMapIdx-1 and raised 50
            // units. This assumes mark N sits at checkMarkAry index N-1.
            icon.transform.parent = checkMarkAry[curMapIdx - 1].GetComponentInChildren<UISprite>().transform; //头像挂到当前地图标记下
            icon.transform.localPosition = new Vector3(0, 50, 0);
            checkMarkAry[curMapIdx - 1].enabled = true; //高亮当前地图标记
        }

        int CampMapIndex=8;//军营地牢第一层的地图
        //将已开放的地图显示出来
        foreach (var item in checkMarkAry)
        {
            // Only textures with a child sprite, other than the base "Texture", are treated as
            // marks. The number is the name after its first four characters, so "Map_3" gives 3.
            // Names that give 0 are skipped.
            var sp = item.GetComponentInChildren<UISprite>();
            if (sp && item.name != "Texture")
            {
                int num = ZALVEROUtil.ToInt(item.name.Substring(4, item.name.Length - 4));
                if (num == 0) continue;
                var wu = Wu.transform.Find("Wu_" + num).GetComponent<UITexture>();
                var level = Wu_Level.Find("Wu_" + num + "_Level").GetComponent<UISprite>();
                var bg = LabBg.transform.Find("bg_" + num).GetComponent<UISprite>();
                // Unlocked areas swap to the "_unSlelct" sprite, hide their fog and level marker,
                // and show their label background. Locked areas keep whatever state they already
                // had.
                if (mapDic.ContainsKey(num))
                {
                    sp.spriteName = "Wu_" + num + "_unSlelct";
                    wu.enabled = false;
                    bg.enabled = true;
                    level.enabled = false;

                    //刷新军营战时间显示
                    if (num == CampMapIndex)
                    {
                        UpdateCampPVP();
                    }
                }
            }
        }

        //刷新军营战时间显示
        if (false == Util.Verification.Verify(114, PLAYER.CurrentActor,null))
        {
            mCampBattleStart.text = "";
        }
    }

    /// <summary>
    /// There are two windows. Between CurCleanTime and CurRefreshTime the label counts down to
    /// CurRefreshTime. Between the honor CleanTime and CanInTime it counts down to StartTime
    /// instead. Outside both windows the label is cleared.
    /// </summary>
    private void UpdateCampPVP()
    {
        CampBattleManager cm = CampBattleManager.inst;
        System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        HonorBattleManager hm = HonorBattleManager.inst;
        if (now >= cm.CurCleanTime && now < cm.CurRefreshTime)
        {
            //显示距离阵营战开始的剩余时间
            System.TimeSpan span = cm.CurRefreshTime - now;
            // Minutes are truncated, so 90.9 remaining minutes display as 90.
            int min = (int)span.TotalMinutes;            
            mCampBattleStart.text =string.Format( TEXT.LABEL("CampBattleStartRest"), min); 
            mCampBattleStart.color = new Color(1f, 0.7450981f, 0.09803922f);
        }
        else if (now >= hm.CleanTime && now < hm.CanInTime)
        {
            System.TimeSpan span = hm.StartTime - now;
            int min = (int)span.TotalMinutes;
            mCampBattleStart.text =string.Format(TEXT.LABEL("HonorBattleStartRest"),min);
            mCampBattleStart.color = new Color(1f, 0.7450981f, 0.09803922f);
        }
        else 
        {
            mCampBattleStart.text = "";            
        }
    }

    /// <summary>
    /// Scans every area's list for the zone equal to MapManager's zoneID and returns that area's
    /// key. It returns -1 when the zone was filtered out or has AreaID 0.
    /// </summary>
    int GetCurMapIdx()//获得当前地图的地图索引
    {
        foreach (var mapLists in mapDic)
        {
            foreach (var map in mapLists.Value)
            {
                if (map.ID == MapManager.inst.zoneID)
                {
                    return mapLists.Key;//返回的是地图索引，确认地图位置
                }
            }
        }
        return -1;
    }
    void OnClick_CloseMenu(GameObject go)
    {
        SOUND.PlaySound( SOUND_PATH.BtnClick1);
        subMenu.SetActive(false);
    }
    void OnClick_Close(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        this.SetVisible(false, false, false);
    }

    /// <summary>
    /// This is static and shared. Its Done callback fires both when a submenu opens and when a map
    /// button is clicked.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public IEnumerator WrapToMap(int id)
    {
        SOUND.PlaySound( SOUND_PATH.BtnClick1);
        // The short wait lets the click sound play before any refusal message or travel.
        yield return new WaitForSeconds(0.1f);

        // Battle maps are refused when CampBattleManager denies entry or when the time falls
        // inside the honor battle's clean-to-entry window.
        if (Singleton<CampBattleManager>.inst.IsBattleMap(id))
        {
            bool res = Singleton<CampBattleManager>.inst.CanEnterWorldMap(PLAYER.CurrentActor);
            System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            HonorBattleManager honor = HonorBattleManager.inst;
            if (!res)
            {
                UI.FloatingBox(TEXT.MESSAGE("CampBattleMapClose"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                yield break;
            }
            else if (now >= honor.CleanTime && now < honor.CanInTime)
            {
                UI.FloatingBox(TEXT.MESSAGE("CampBattleMapClose"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                yield break;
            }
        }

        // For a PVP experience map the clicked id is replaced by a level-suitable map id, and at
        // least one ticket card is required. Otherwise the clicked id is the target.
        if (PVPExpManager.Inst.MapList.ContainsKey(id))
        {
            CardInfo ticketCardInfo = PLAYER.GetCardByID(PVPExpManager.Inst.TicketId);
            if (ticketCardInfo != null && ticketCardInfo.pileNum > 0)
            {
                PLAYER.WrapToWorldMapIndex = PVPExpManager.Inst.GetSuitableMapId(PLAYER.CurrentActorInfo.level);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("PVPExpTicketNotEnough"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                yield break;
            }
        }
        else
        {
            PLAYER.WrapToWorldMapIndex = id;
        }

        // Auto-pathfinding is reset before the actor enters WRAP, and the panel hides only after
        // the wrap has started.
        PLAYER.isAutoPathfinding = 0;
        PLAYER.autoPFTarget = string.Empty;
        PLAYER.autoPFType = -1;
        PLAYER.CurrentActorInfo.WrapInfo = Actor_Info.QuestWrapStatus.Start;
        PLAYER.CurrentActor.ChangeState(CharacterState.WRAP);


        this.SetVisible(false,false, false);
    }




}
