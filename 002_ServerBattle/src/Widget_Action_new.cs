/*
 * Runs the main-screen action bar: a row of function buttons that slides open and closed, the
 * auto-hunt and effect-mask toggles, and several status buttons (dead pet, team dungeon, welfare
 * timer, honor battle countdown, family-war observer reward). Awake finds the child widgets and
 * builds the slot layout and the menu list; the welfare, honor-battle and observer-reward buttons
 * are then shown or hidden according to the player's location and state. UpdateMenuItems packs the
 * unlocked buttons into fixed slots, and OnToggleClick or SetShowItem tween each sliding button
 * between the hidden and shown position of its slot. Update refreshes the honor-battle label every
 * frame, and a coroutine hides the emoticon panel after five seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;
using Util;
using Share;

public class Widget_Action_new : MonoBehaviour
{
        /// <summary>
        /// Number of horizontal button slots in mMenuInfo. Update also uses it as the threshold
        /// (10) for two-digit time fields.
        /// </summary>
        const int MaxItemCnt = 10;

        // 控制
        public static bool showItem = false;
        /// <summary>
        /// Sliding and fixed menu buttons keyed by sprite name, filled once by InitMenuList.
        /// Dictionary.Add throws if two child sprites share a name.
        /// </summary>
        Dictionary<string, MenuItem> menuItemList = new Dictionary<string, MenuItem>();
        /// <summary>
        /// True while the honor battle is more than a day away. Update uses it to call
        /// HonorBattleManager.InitTime only once each time the battle starts.
        /// </summary>
        private bool IsUpdataStartTime = true;

        // 组件.
        UIToggle m_toggle_autohunt;
        UIToggle m_toggle_effmask;
        UISprite m_toggle_backmask;
        UISprite m_toggle_back;
        UISprite m_button_petdie;
        UISprite m_button_observer;
        Transform m_menu;
        // 动画
        TweenParms showTweenAlpha;
        TweenParms hideTweenAlpha;

        // 面板隐藏控制
        bool isTiming = false;
        /// <summary>
        /// Time.time of the last emoticon open or reset. PanelTimer hides the panel when more than
        /// its limit has passed since this value.
        /// </summary>
        float showPanelTime;

        // 福利
        Vector3 welfarePos1 = new Vector3(-176.7f, -455, 0);
        Vector3 welfarePos2 = new Vector3(-282, -455, 0);

        // 荣誉之战
        private bool mShowHonorBattle = false;
        private UILabel mHonorBattleTimeLabel;

        // 按钮位置
        private Vector3 mStartPos = new Vector3();

        // 记录当前最后一个在显示的slot
        private int mLastSlot = -1;

        /// <summary>
        /// One entry per slot: its x position, its shown and hidden positions, and the name of the
        /// button placed there. MenuItemInfo is a struct, so the code writes through the array
        /// element, for example mMenuInfo[i].Slot = i.
        /// </summary>
        private Widget_Action_new.MenuItemInfo[] mMenuInfo = new Widget_Action_new.MenuItemInfo[MaxItemCnt];

        /// <summary>
        /// Shared static callback holder. Its Done delegate fires after the auto-hunt switch and
        /// after the pet, character, equipment, guild and mount panels open.
        /// </summary>
        public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

        public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();
               

        /// <summary>
        /// The Init calls run in this order because InitSlotPosition reads Sprite_Char's position
        /// and InitMenuList records each sprite's scene position before moving it. The static
        /// showItem is reset because it is shared by every instance and keeps its value across
        /// scene loads.
        /// </summary>
        void Awake()
        {
			showItem = false;

            // 组队
            Transform team = transform.Find("Button_TeamDungeon");
            // Starts hidden; ShowTeamDungeon turns it on later.
            team.gameObject.SetActive(false);
            // 宠物死亡按钮
            m_button_petdie = transform.Find("Button_PetDie").GetComponent<UISprite>();
            m_button_petdie.gameObject.SetActive(false);

            m_toggle_autohunt = transform.FindChild("Toggle_AutoHunt").GetComponent<UIToggle>();
            m_toggle_back = m_toggle_autohunt.transform.FindChild("Sprite_bg").GetComponent<UISprite>();
            m_toggle_effmask = transform.FindChild("Toggle_EffMask").GetComponent<UIToggle>();
            m_toggle_backmask = m_toggle_effmask.transform.FindChild("Sprite_bg").GetComponent<UISprite>();
            m_menu = transform.FindChild("Sprite_menu");
            m_button_observer = transform.FindChild("Sprite_FBObserver").GetComponent<UISprite>();
            // Several panels and the currency refresh notify this widget through CheckCharEvent.
            // Subscribing on static events keeps this instance referenced by them.
            Panel_EquipReInforceLeft.CloseEvent += CheckCharEvent;
            Panel_Mount.CloseEvent += CheckCharEvent;
            Panel_Arena.OnShowFightRec += CheckCharEvent;
            Panel_EquipOperation.OnCheckEvent += CheckCharEvent;
            Panel_Pet.CloseEvent += CheckCharEvent;
            PLAYER.RefreshCurrenciesTask += CheckCharEvent;
            InitSlotPosition();
            InitMenuList();
            InitWelfare();
            InitHonorBattle();
            InitOBGetReward();
        }

        /// <summary>
        /// Places the bottom buttons relative to the screen's bottom edge.
        /// -transform.localPosition.y + GetBottom() converts the screen bottom into this widget's
        /// local space, so each offset (40 or 95) is a height above the screen edge.
        /// </summary>
        void Start()
        {
            // 位置
            {
                Transform emoticon = transform.FindChild("Button_Emoticon");
                Vector3 pos = emoticon.localPosition;
                pos.y = -transform.localPosition.y + UIAdapterUtil.GetBottom() + 40;
                // Puts the emoticon button 220 units left of the left screen edge, at -width/2 -
                // 220.
                pos.x = -UIAdapterUtil.GetFullScreenSize().x / 2 - 220;
                emoticon.localPosition = pos;

                Transform petdie = transform.FindChild("Button_PetDie");
                pos = petdie.localPosition;
                pos.y = -transform.localPosition.y + UIAdapterUtil.GetBottom() + 95;
                petdie.localPosition = pos;

                Transform team = transform.FindChild("Button_TeamDungeon");
                pos = team.localPosition;
                pos.y = -transform.localPosition.y + UIAdapterUtil.GetBottom() + 95;
                team.localPosition = pos;
            }
        }

        //
        // 允许显示组队按钮
        //
        public void ShowTeamDungeon(bool isVisible)
        {
            Transform team = transform.Find("Button_TeamDungeon");
            team.gameObject.SetActive(isVisible);
        }

        //
        // 打开宠物面板提示
        //
        public void SetPetDie(bool enable)
        {
            m_button_petdie.gameObject.SetActive(enable);
        }

        //
        // 检查宠物状态，设置面板显示
        //
        public void Check_PetDie()
        {
            // Returns early only if the pet-die button has no GameObject.
            if (m_button_petdie.gameObject == null)
            {
                return;
            }

            // Shows the button as soon as any pet is dead while the player is in Dungeon mode. The
            // button is hidden only after the last pet is checked with no match. With an empty pet
            // list the loop does not run and the button keeps its current state.
            for (int i = 0; i < PLAYER.m_pet_list.Count; i++)
            {
                if (!PLAYER.m_pet_list[i].IsAlive && PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon)
                {
                    if (!m_button_petdie.gameObject.activeSelf) { m_button_petdie.gameObject.SetActive(true); }
                    break;
                }
                else
                {
                    if (i == PLAYER.m_pet_list.Count - 1)
                    {
                        m_button_petdie.gameObject.SetActive(false);
                    }
                }
            }
        }

        //
        // 主界面设置自动按钮状态
        //
        public bool IsAutoHuntEnable() { return m_toggle_autohunt.value; }
        public bool IsEffMaskEnable() { return m_toggle_effmask.value; }
        public bool IsShowItem() { return showItem; }

        //
        // 自动战按钮做控制
        //
        public void SetAutoHuntVisible(bool isEnable) { m_toggle_autohunt.gameObject.SetActive(isEnable); }
        public void SetEffMaskVisible(bool isEnable) { m_toggle_effmask.gameObject.SetActive(isEnable); }
        public void SetAutoHuntWork(bool work) { m_toggle_autohunt.value = work; }
        public void SetEffMaskWork(bool work) { m_toggle_effmask.value = work; }


        /// <summary>
        /// Turns the "event" marker sprite under the named child (path "name/event") on or off.
        /// Nothing happens if the child or its UISprite is missing.
        /// </summary>
        public void SetTopItemEnable(string name, bool enable)
        {
            Transform item = transform.Find(name + "/event");
            if (item != null)
            {
                var s = item.GetComponent<UISprite>();
                if (s != null)
                {
                    s.enabled = enable;
                }
            }
        }


        //
        // 点击切换界面事件
        //
        public void CheckCharEvent()
        {
            // Walks the menu items and stops at the first one with no sprite.
            foreach (var item in menuItemList.Values)
            {
                if (item.sprite == null)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 构建菜单列表
        /// </summary>
        void InitMenuList()
        {
            // Every child UISprite becomes a menu item except the bottom buttons, toggle
            // backgrounds, event markers and the observer button, which are excluded by name.
            // Unity's default GetComponentsInChildren returns only active components, so sprites
            // that are inactive at this point are not registered.
            foreach (var item in GetComponentsInChildren<UISprite>())
            {
                if (item.name != "Button_Emoticon" && item.name != "Button_TeamDungeon" && item.name != "Button_PetDie"
                && item.name != "Sprite_bg" && item.name != "Sprite_On" && item.name != "event" && item.name != "welfareIcon" && item.name != "Sprite_FBObserver" )
                {
                    MenuItem result = new MenuItem();
                    result.sprite = item;
                    result.showTweenPosition = new TweenParms().Prop("localPosition", item.cachedTransform.localPosition);
                    // Inventory, Welfare and HonorBattle stay fixed; every other menu sprite
                    // slides. OnMenuClick is still attached to the fixed sprites.
                    if (item.name != "Sprite_Inventory" && item.name != "Sprite_Welfare" && item.name != "Sprite_HonorBattle")
                    {
                        item.cachedTransform.localPosition += new Vector3(0, 130, 0);
                    }
                    // The show target is captured before this line moves the sprite 130 units up,
                    // so every sliding menu sprite starts in its hidden position and the show tween brings
                    // it back to where it was placed in the scene.
                    result.hideTweenPosition = new TweenParms().Prop("localPosition", item.cachedTransform.localPosition);
                    UIEventListener.Get(item.cachedGameObject).onClick += OnMenuClick;
                    menuItemList.Add(result.sprite.name, result);
                }
            }

            showTweenAlpha = new TweenParms().Prop("alpha", 1);
            hideTweenAlpha = new TweenParms().Prop("alpha", 0);
        }

        /// <summary>
        /// 这时侯倒计时已经创建,福利不区分区服
        /// </summary>
        public void InitWelfare()
        {
            // The welfare button is hidden in dungeons, the arena and any non-normal PVP map.
            // Outside those it shows a running countdown, a claimable state, or nothing.
            GameObject welfareObj = transform.Find("Sprite_Welfare").gameObject;
            if (PLAYER.IsInDungeon || Singleton<JJCManager>.inst.isJJC || Singleton<MapManager>.inst.PVPType != Util.PVPType.Normal)
            {
                welfareObj.SetActive(false);
                return;
            }

            UILabel label = transform.Find("Sprite_Welfare/Label_WelfareTime").GetComponent<UILabel>();
            UISprite preSprite = welfareObj.transform.Find("event").GetComponent<UISprite>();
            // The marker starts off and is only turned back on when the reward is ready to claim.
            preSprite.enabled = false;

            if (PLAYER.RestOnlineTime.TotalSeconds > 0)
            {
                welfareObj.SetActive(true);
                // While online time remains, the label's Widget_Timer runs the countdown.
                label.GetComponent<Widget_Timer>().enabled = true;
            }
            else if (PLAYER.CanReceiveOnlineWelfare)
            {
                welfareObj.SetActive(true);
                preSprite.enabled = true;
                // Time is used up but the reward is unclaimed, so the marker is lit and the label
                // shows text 5117.
                label.text = TEXT.LABEL(5117);
            }
            else
            {
                welfareObj.SetActive(false);
            }
        }

        /// <summary>
        /// Coroutine countdown that reduces hour, minute and second by one second each time
        /// Time.time has moved on a full second. Only the Hours part of the span is used, so days
        /// are dropped. A zero or negative span starts at 00:00:00 and skips the loop. Example:
        /// 1:00:00 → second -1 becomes 59, minute -1 becomes 59, hour 0 → 00:59:59.
        /// </summary>
        IEnumerator DoTimer(TimeSpan ts, UILabel label)
        {
            float lastTime = Time.time;
            int hour = ts.TotalSeconds <= 0 ? 0 : ts.Hours;
            int minute = ts.TotalSeconds <= 0 ? 0 : ts.Minutes;
            int second = ts.TotalSeconds <= 0 ? 0 : ts.Seconds;
            // The values go into today's date only so that the HH:mm:ss format can pad them to two
            // digits.
            DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
            label.text = string.Format("{0:HH:mm:ss}", dt);
            while (hour > 0 || minute > 0 || second > 0)
            {
                if (Time.time - lastTime >= 1f)
                {
                    second--;

                    if (second < 0)
                    {
                        second = 59;
                        minute--;
                    }
                    if (minute < 0)
                    {
                        minute = 59;
                        hour--;
                    }
                    if (hour < 0)
                    {
                        hour = 0;
                    }

                    lastTime = Time.time;
                    dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                    label.text = string.Format("{0:HH:mm:ss}", dt);
                }
                yield return new WaitForEndOfFrame();
            }

            // When the count reaches 00:00:00 the label switches to text 5117, the same text
            // InitWelfare uses for a claimable reward.
            label.text = TEXT.LABEL(5117);
        }

        /// <summary>
        /// Builds the slot row from the left edge: x starts at -screenWidth + 450 and steps by 90.
        /// y is Sprite_Char's height. Example: a width of 1280 gives slot 0 at x = -830 and slot 2
        /// at x = -650. Each slot's hidden position is 130 units above its shown position, the same
        /// lift InitMenuList applies.
        /// </summary>
        private void InitSlotPosition()
        {
            mStartPos = new Vector3(-1 * UIAdapterUtil.GetFullScreenSize().x + 450, transform.Find("Sprite_Char").localPosition.y, 0);
            Debug.Log("startPos:" + mStartPos);
            for (int i = 0; i < MaxItemCnt; i++)
            {
                mMenuInfo[i].Slot = i;
                mMenuInfo[i].Pos = new Vector3(mStartPos.x + i * 90, mStartPos.y, mStartPos.z);
                mMenuInfo[i].ShowPosition = new Vector3(mMenuInfo[i].Pos.x, mMenuInfo[i].Pos.y, mMenuInfo[i].Pos.z);
                mMenuInfo[i].HidePosition = new Vector3(mMenuInfo[i].Pos.x, mMenuInfo[i].Pos.y + 130, mMenuInfo[i].Pos.z);
            }
        }

        /// <summary>
        /// Places one button in the next free slot if the player meets condition limitID, and
        /// returns the next free slot index. A locked button is deactivated and does not use a
        /// slot. Its index stays 0, so when changePos is set it is moved to slot 0's position.
        /// </summary>
        private int UpdateItem(int limitID, int slot, Transform trans, bool changePos)
        {
            int index = 0;

            if (Verification.Verify(limitID, PLAYER.CurrentActor))
            {
                mMenuInfo[slot].Name = trans.gameObject.name;
                trans.gameObject.SetActive(true);
                index = slot;
                slot++;
            }
            else
            {
                trans.gameObject.SetActive(false);
            }

            if (changePos)
            {
                // Puts the button at the end position for the current state without tweening.
                if (showItem)
                {
                    trans.localPosition = mMenuInfo[index].ShowPosition;
                }
                else
                {
                    trans.localPosition = mMenuInfo[index].HidePosition;
                }
            }

            return slot;
        }

        /// <summary>
        /// Repacks the unlocked buttons left to right in this fixed order, so there are no gaps
        /// when a feature is locked. Slot 0 is always Sprite_Char, and the others start at 1.
        /// Example: if the mount is locked, Guild moves from slot 4 to slot 3. Names written on
        /// earlier calls stay in mMenuInfo.
        /// </summary>
        public void UpdateMenuItems(bool updatePosition = true)
        {

            int slot = 1;
            // 角色
            {
                mMenuInfo[0].Name = "Sprite_Char";
            }

            // 装备
            slot = UpdateItem(55, slot, transform.Find("Sprite_Equip"), updatePosition);

            // 宠物
            slot = UpdateItem(44, slot, transform.Find("Sprite_Pet"), updatePosition);

            //坐骑
            slot = UpdateItem(72, slot, transform.Find("Sprite_Mount"), updatePosition);

            // 阵营
            slot = UpdateItem(23, slot, transform.Find("Sprite_Guild"), updatePosition);

            // 好友
            slot = UpdateItem(18, slot, transform.Find("Sprite_Firends"), updatePosition);

            // 系统
            slot = UpdateItem(157, slot, transform.Find("Sprite_System"), updatePosition);

            //神器
            slot = UpdateItem(157, slot, transform.Find("Sprite_Artifact"), updatePosition);

            CheckCharEvent();
        }

        /// <summary>
        /// Finds the slot whose recorded name matches this sprite and retargets the sprite's tweens
        /// to that slot. A sprite with no recorded slot keeps the tweens from InitMenuList.
        /// </summary>
        private void UpdateHideShowPos(MenuItem item)
        {
            for (int i = 0; i < MaxItemCnt; ++i)
            {
                if (item.sprite.gameObject.name == mMenuInfo[i].Name)
                {
                    SetItemPos(item, i);
                }
            }
        }

        /// <summary>
        /// Replaces both tween targets with the slot's positions, then moves the sprite to the
        /// opposite end. Callers flip showItem first, so a sprite about to open starts at its
        /// hidden position and the tween slides it down; a closing sprite starts at its shown
        /// position.
        /// </summary>
        private void SetItemPos(MenuItem item, int posIndex)
        {
            item.hideTweenPosition = new TweenParms().Prop("localPosition", mMenuInfo[posIndex].HidePosition);
            item.showTweenPosition = new TweenParms().Prop("localPosition", mMenuInfo[posIndex].ShowPosition);

            if (showItem)
            {
                item.sprite.cachedTransform.localPosition = mMenuInfo[posIndex].HidePosition;
            }
            else
            {
                item.sprite.cachedTransform.localPosition = mMenuInfo[posIndex].ShowPosition;
            }
        }

        public void OnInit()
        {
            // Copies the saved auto-hunt and effect-mask settings into the toggles.
            m_toggle_autohunt.value = PLAYER.auto_hunt;
            m_toggle_effmask.value = CFG.isEnableMaskEff;
        }

        /// <summary>
        /// Called when the auto-hunt toggle changes. Turning it on sets the mode. Turning it off
        /// clears the mode and stops the auto-hunt timer only if the mode was on, so a repeated off
        /// call does nothing.
        /// </summary>
        public void AutoHuntMode_Switch()
        {
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }

            if (m_toggle_autohunt.value)
            {
                PLAYER.auto_hunt_mode = true;
            }
            else
            {
                if (PLAYER.auto_hunt_mode)
                {
                    PLAYER.auto_hunt_mode = false;
                    Singleton<GameManager>.inst.StopAutoHuntTimer();
                }
            }
        }

        /// <summary>
        /// Saves the toggle state. The background sprite is visible only while auto hunt is off.
        /// </summary>
        public void OnToggle_AutoHunt()
        {
            PLAYER.auto_hunt = m_toggle_autohunt.value;
            m_toggle_back.enabled = !PLAYER.auto_hunt;
        }

        public void OnToggle_EffMask()
        {
            PLAYER.eff_mask = m_toggle_effmask.value;
            m_toggle_backmask.enabled = !PLAYER.eff_mask;
        }

        /// <summary>
        /// Opens the menu only; it returns at once if the menu is already open, so repeated calls
        /// do not restart the tweens. Unlike OnToggleClick, it does not call UpdateMenuItems or
        /// Panel_PlayerInfoSimple.ShowMenu, and it uses a slower 0.6 s slide.
        /// </summary>
        public void SetShowItem()
        {
            if (showItem)
            {
                return;
            }
            showItem = !showItem;

            foreach (MenuItem item in menuItemList.Values)
            {
                // 排除掉其它按钮
                if (item.sprite.name == "Sprite_Inventory" || item.sprite.name == "Sprite_Welfare"
                    || item.sprite.name == "Sprite_HonorBattle")
                {
                    continue;
                }

                UpdateHideShowPos(item);
                HOTween.To(item.sprite.cachedTransform, 0.6f, item.showTweenPosition);
            }
        }

        /// <summary>
        /// Flips the open state, then repacks the slots without moving anything
        /// (UpdateMenuItems(false)) so each sliding button can be snapped to its start end and
        /// tweened over 0.4 s. While the menu is open the player-info menu is hidden; when the menu
        /// closes it is shown again.
        /// </summary>
        public void OnToggleClick(GameObject go)
        {
            showItem = !showItem;

            if (menuItemList == null)
            {
                return;
            }

            UpdateMenuItems(false);

            foreach (MenuItem item in menuItemList.Values)
            {
                // 排除掉其它按钮
                if (item.sprite.name == "Sprite_Inventory" || item.sprite.name == "Sprite_Welfare"
                    || item.sprite.name == "Sprite_HonorBattle")
                {
                    continue;
                }
                UpdateHideShowPos(item);

                if (showItem)
                {
                    HOTween.To(item.sprite.cachedTransform, 0.4f, item.showTweenPosition);
                }
                else
                {
                    // Runs once per sliding item when the menu closes; the call after the loop
                    // does the same once more.
                    UI.GetPanel<Panel_PlayerInfoSimple>().ShowMenu(true);
                    HOTween.To(item.sprite.cachedTransform, 0.4f, item.hideTweenPosition);
                }
            }

            if (showItem)
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().ShowMenu(false);
                // With the menu open, the target HUD is kept through notInvalidate_TargetHud if it
                // is visible.
                if (UI.GetPanel<Panel_PlayerInfoSimple>().IsVisible_TargetHud())
                {
                    UI.GetPanel<Panel_PlayerInfoSimple>().notInvalidate_TargetHud();
                }
            }
            else
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().ShowMenu(true);
            }
        }

        /// <summary>
        /// Routes a menu click by the clicked sprite's name after closing all popups. Some branches
        /// check an unlock condition first, and several fire the shared guide callback after the
        /// panel opens.
        /// </summary>
        private void OnMenuClick(GameObject go)
        {
            UI.ClosePopupAll();

            if (go.name == "Sprite_Inventory")
            {
                var panelPackage = UI.GetPanel<Panel_PackageNew>();
                panelPackage.SetVisible(true, false);
            }
            else if (go.name == "Sprite_Pet")
            {
                // The pet panel opens only when condition 44 is met, the same condition UpdateItem
                // uses for the pet button.
                if (Verification.Verify(44, PLAYER.CurrentActor))
                {
                    UI.ClosePopupAll();

                    bool isOpenPetSkill = Verification.Verify((int)Conditions.FunctionIDPetSkillOpen, PLAYER.CurrentActor);
                    bool isOpenPetTreasure = Verification.Verify((int)Conditions.FunctionIDPetTreasureOpen, PLAYER.CurrentActor);
                    var panelPet = UI.GetPanel<Panel_Pet>();
                    // If only one of the skill and treasure windows is unlocked, that window
                    // opens. If both or neither are unlocked, PLAYER.ShowPetTreasure chooses.
                    if (isOpenPetSkill && !isOpenPetTreasure)
                    {
                        panelPet.Init(PetWinType.PetSkillWin);
                        panelPet.SetVisible(true, false);
                    }
                    else if (!isOpenPetSkill && isOpenPetTreasure)
                    {
                        panelPet.Init(PetWinType.PetTreseaWin);
                        panelPet.SetVisible(true, false);
                    }
                    else
                    {
                        if (PLAYER.ShowPetTreasure())
                        {                            
                            panelPet.Init(PetWinType.PetTreseaWin);
                        }
                        else
                        {
                            panelPet.Init(PetWinType.PetSkillWin);
                        }
                        panelPet.SetVisible(true, false);
                    }

                    if (GuideDoneList.Done != null)
                    {
                        GuideDoneList.Done();
                    }
                    return;
                }
            }
            else if (go.name == "Sprite_Char")
            {
                UI.ClosePopupAll();

                // 打开面板
                UI.SetVisiblePanel<Panel_RoleInfo>(true, false);
                if (GuideDoneList.Done != null)
                {
                    GuideDoneList.Done();
                }
            }
            else if (go.name == "Sprite_Equip")
            {
                // Equipment needs refine unlocked and at least one equipped slot holding an EQUIP
                // card. Otherwise a floating message is shown and the guide callback is not fired.
                if (!PLAYER.CheckRefineUnlock())
                {
                    UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                    return;
                }
                bool isHasEquipCanUp = false;
                for (int i = 0; i < PLAYER.equipSlots.Length; i++)
                {
                    CardInfo equipCard = PLAYER.GetCardByUID(PLAYER.equipSlots[i]);
                    if (equipCard != null && equipCard.Type == (int)CardType.EQUIP)
                    {
                        isHasEquipCanUp = true;
                        break;
                    }
                }

                if (isHasEquipCanUp)
                {
                    var equip = UI.GetPanel<Panel_EquipOperation>();
                    equip.Init();
                    equip.EnterFromEquipUI();
                    equip.SetVisible(true, false);

                    if (GuideDoneList.Done != null)
                    {
                        GuideDoneList.Done();
                    }
                }
                else
                {
                    UI.FloatingBox(TEXT.MESSAGE("EquipFir"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                }
            }
            else if (go.name == "Sprite_Firends")
            {
                var panelFirends = UI.GetPanel<Panel_Friends>();
                panelFirends.SetVisible(true, false);
            }
            else if (go.name == "Sprite_Guild")
            {
                // Players already in a camp get the camp panel; others get the camp selection
                // panel.
                if (PLAYER.IsAlreadyJoin)
                {
                    var camp = UI.GetPanel<Panel_Camp>();
                    camp.Init(PanelCampType.Camp);
                    camp.SetVisible(true, false);
                }
                else 
                {
                    var campSelect = UI.GetPanel<Panel_CampSelect>();
                    campSelect.Init();
                    campSelect.SetVisible(true, false);
                }

                if (GuideDoneList.Done != null)
                {
                    GuideDoneList.Done();
                }
            }
            else if (go.name == "Sprite_Mount")
            {
                var mount = UI.GetPanel<Panel_MountNew>();
                mount.SetVisible(true, false);
                
                if (GuideDoneList.Done != null)
                {
                    GuideDoneList.Done();
                }
            }
            else if (go.name == "Sprite_System")
            {
                // The option panel differs depending on whether the SDK supports a user center.
                if (Singleton<SDKUtil>.inst.IsSupportUserCenter())
                {
                    var system = UI.GetPanel<Panel_OptionNew>();
                    system.SetVisible(true, false);
                }
                else
                {
                    var system = UI.GetPanel<Panel_Option>();
                    system.SetVisible(true, false);
                }
            }
            else if (go.name == "Sprite_Welfare")
            {
                Panel_Welfare welfare = UI.GetPanel<Panel_Welfare>();
                welfare.SetVisible(true, false);
                welfare.ShowOnline();
            }
            else if (go.name == "Sprite_Artifact")
            {
                Singleton<SDKUtil>.inst.EnterPlatform();
            }
        }
        
        public void SetPackageEnable(bool enable)
        {
            GameObject obj = transform.FindChild("Sprite_Inventory").gameObject;
            if (enable)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }

        public void SetSkillWidgetEnable(bool isEnable)
        {
        }
    #region 表情
    /// <summary>
    /// Restarts the emoticon panel's five-second countdown without opening the panel.
    /// </summary>
    public void ResetPanelLimitTime()
    {
        this.showPanelTime = Time.time;
    }

    /// <summary>
    /// Hides targetPanel once more than limitTime seconds have passed since showPanelTime, then
    /// clears isTiming so the loop ends. A panel closed by other means stays on the timer until it
    /// runs out.
    /// </summary>
    IEnumerator PanelTimer(IPanel targetPanel, float limitTime)
    {
        while (isTiming)
        {
            if (Time.time - showPanelTime > limitTime)
            {
                targetPanel.SetVisible(false, false);
                isTiming = false;
                yield return null;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Toggles the emoticon panel. If the panel is now visible, it is placed on the emoticon button
    /// (widget position plus button offset) and its inactivity timer restarts.
    /// </summary>
    public void OnButton_Emoticon()
    {
        UI.TogglePanel<Panel_Emoticon>();

        var emoticonPanel = UI.GetPanel<Panel_Emoticon>();
        if (emoticonPanel != null && emoticonPanel.IsVisible())
        {
            //初始化显示位置
            Vector3 pos = transform.localPosition;
            Transform emoticon = transform.FindChild("Button_Emoticon");
            pos = pos + emoticon.localPosition;
            emoticonPanel.gameObject.transform.localPosition = pos;

            // Only one PanelTimer coroutine runs at a time: while one is active, only its start
            // time is refreshed.
            if (isTiming)
            {
                this.showPanelTime = Time.time;
            }
            else
            {
                this.showPanelTime = Time.time;
                isTiming = true;
                StartCoroutine(PanelTimer(emoticonPanel, 5f));
            }
        }
    }
    #endregion
    #region 组队
    public void OnButton_TeamDungeon()
    {
        TeamManager.SetTeamType(TeamManager.TeamType);
        TeamManager.GetTeamTypeList(TeamManager.TeamType);
    }
#endregion

    /// <summary>
    /// The pet panel opens here only in Dungeon mode. Anywhere else a "NotOpenPet" message is
    /// shown.
    /// </summary>
    public void OnButton_PetDie()
    {
        if (PLAYER.DungeonModeInfo != PLAYER.DungeonMode.Dungeon)
        {
            UI.FloatingBox(TEXT.MESSAGE("NotOpenPet"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        Panel_Pet panel = UI.GetPanel<Panel_Pet>();
        panel.Init(PetWinType.PetSkillWin);
        panel.SetVisible(true, false);
    }
    
    /// <summary>
    /// 后面发言聊天
    /// </summary>
    /// <param name="isHide"></param>
    public void SetForChatPos(bool isHide)
    {
        // Moves the pet-die and team buttons to x = -720 and x = -645 at a height above the screen
        // bottom: 150 when isHide is true, 248 when it is false. The height is converted into
        // local space the same way as in Start.
        if (isHide)
        {
            float bottom = -transform.localPosition.y + UIAdapterUtil.GetBottom() + 150;
            m_button_petdie.transform.localPosition = new Vector2(-720, bottom);

            //组队
            Transform team = transform.Find("Button_TeamDungeon");
            team.transform.localPosition = new Vector2(-645, bottom);
        }
        else
        {
            float bottom = -transform.localPosition.y + UIAdapterUtil.GetBottom() + 248;
            m_button_petdie.transform.localPosition = new Vector2(-720, bottom);

            //组队
            Transform team = transform.Find("Button_TeamDungeon");
            team.transform.localPosition = new Vector2(-645, bottom);
        }
    }

    /// <summary>
    /// 前面福利图标
    /// </summary>
    /// <param name="isHide"></param>
    public void SetForWelfarePos(bool isHide)
    {
        if (isHide)
        {

        }
        else
        {

        }
    }

    /// <summary>
    /// The honor-battle button appears only in a town outside dungeons, the arena and non-normal
    /// PVP. mShowHonorBattle turns on the per-frame label refresh in Update. The click handler is
    /// assigned with =, which replaces any earlier handler.
    /// </summary>
    public void InitHonorBattle()
    {
        GameObject honorBattleObj = transform.Find("Sprite_HonorBattle").gameObject;
        mShowHonorBattle = false;
        if (PLAYER.IsInDungeon || Singleton<JJCManager>.inst.isJJC || Singleton<MapManager>.inst.PVPType != Util.PVPType.Normal)
        {  
            honorBattleObj.SetActive(false);
            return;
        }

        if (Singleton<MapManager>.inst.IsTown() == false)
        {
            honorBattleObj.SetActive(false);
            return;
        }

        honorBattleObj.SetActive(true);

        mHonorBattleTimeLabel = honorBattleObj.transform.FindChild("Label").GetComponent<UILabel>();

        mShowHonorBattle = true;
        UIEventListener.Get(honorBattleObj).onClick = OnHonorBattleClick;
    }

    void OnHonorBattleClick(GameObject obj)
    {
        // Players who have not joined a camp get a message instead of the panel.
        if (!PLAYER.IsAlreadyJoin)
        {
            UI.FloatingBox(TEXT.MESSAGE("HonorNotOpen"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        Panel_HonorBattle panel = UI.GetPanel<Panel_HonorBattle>();
        panel.SetVisible(true, false);
    }

    /// <summary>
    /// The observer-reward button is shown only to a family-war spectator whose reward count is
    /// below 1 in the semi-final stage or below 2 in the final stage. The click handler is attached
    /// even when the button is hidden.
    /// </summary>
    public void InitOBGetReward()
    {
        FamilyBattleManager familyBattle = FamilyBattleManager.inst;
        if (familyBattle.isInFamilyWar && familyBattle.IsAudience)
        {
            if (PLAYER.Currrencise[CurrenciesType.FamilyWarObserverReward] < 1 && familyBattle.myState == FamilyBattleManager.State.SemiProcess)
            {
                m_button_observer.gameObject.SetActive(true);
            }
            else if (PLAYER.Currrencise[CurrenciesType.FamilyWarObserverReward] < 2 && familyBattle.myState == FamilyBattleManager.State.FinalProcess)
            {
                m_button_observer.gameObject.SetActive(true);
            }
            else
            {
                m_button_observer.gameObject.SetActive(false);
            }
        }
        else
        {
            m_button_observer.gameObject.SetActive(false);
        }

        UIEventListener.Get(m_button_observer.gameObject).onClick = OnOBClick;
    }

    /// <summary>
    /// Sends the observer reward request to FamilyBattleManager. The button's state is not changed
    /// here.
    /// </summary>
    void OnOBClick(GameObject obj)
    {
        FamilyBattleManager familyBattle = FamilyBattleManager.inst;
        familyBattle.Request_OBReward();
    }

    // 每帧更新荣誉之战时间显示
    void Update()
    {
        if (mShowHonorBattle)
        {
            // The remaining time is measured from the synced server time, not the local clock.
            DateTime dt = Singleton<RefreshTimer>.inst.GetSyncTime();
            HonorBattleManager hb = Singleton<HonorBattleManager>.inst;
            // 计算时差
            TimeSpan ts1 = hb.StartTime - dt;
            // More than a day away: shows whole days, truncated (2.7 days shows 2). The flag is
            // rearmed for the next battle start.
            if (ts1.TotalDays > 1)
            {
                int days = (int)(ts1.TotalDays);
                mHonorBattleTimeLabel.text = string.Format(TEXT.LABEL("RestDay"), days);
                IsUpdataStartTime = true;
            }
            else if (hb.InBattleTime)
            {
                mHonorBattleTimeLabel.text = TEXT.LABEL("HonorInBattle");
                // On the first frame inside battle time, InitTime is called once.
                if (IsUpdataStartTime)
                {
                    hb.InitTime();
                    IsUpdataStartTime = false;
                }
            }
            else
            {
                // Fields from 1 to 9 get a leading "0"; 0 and negative values print as they are.
                // Example: 3 h 5 min 0 s shows "03:05:0".
                mHonorBattleTimeLabel.text = (ts1.Hours >= MaxItemCnt || ts1.Hours <= 0 ? ts1.Hours.ToString() : "0" + ts1.Hours) + ":" +
                                             (ts1.Minutes >= MaxItemCnt || ts1.Minutes <= 0 ? ts1.Minutes.ToString() : "0" + ts1.Minutes) + ":" +
                                             (ts1.Seconds >= MaxItemCnt || ts1.Seconds <= 0 ? ts1.Seconds.ToString() : "0" + ts1.Seconds);
            }
        }
    }

    /// <summary>
    /// Holds a menu sprite and the two position tweens it slides between. SetItemPos rebuilds the
    /// tweens whenever the slot layout changes.
    /// </summary>
    private class MenuItem
    {
        public UISprite sprite;
        public TweenParms showTweenPosition;
        public TweenParms hideTweenPosition;

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool CheckEvent()
        {
            //检查显示角色小红点
            return false;
        }
    }

    /// <summary>
    /// Slot data filled by InitSlotPosition. Name is the button placed in the slot by
    /// UpdateMenuItems/UpdateItem; UpdateHideShowPos matches on it. Pos and ShowPosition hold the
    /// same point.
    /// </summary>
    struct MenuItemInfo
    {
        public int   Slot;
        public Vector3 Pos;
        public string  Name; 

        public Vector3 ShowPosition;
        public Vector3 HidePosition;
    }
}
