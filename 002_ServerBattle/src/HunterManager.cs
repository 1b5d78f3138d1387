/*
 * Runs the tavern scene where five hunter NPCs sit and trade cards. Init loads the map scene
 * additively and binds the five NPCs as actors, each with an override animator. It then puts the
 * camera into fixed mode, and Recover tears all of this down. SetInfo turns the server's tavern
 * message into the current hunter slot and the ignore-trade-count flag, and UpdateCardPrice and
 * CallNextHunter read that slot. Each request method stores its callback in a field and sends a
 * request. The matching On method forwards the server reply to that callback, after a hunter
 * animation where one is played.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;
using DataProperty;
public class HunterManager : Singleton<HunterManager>
{
    public int restTradeCnt;
    /// <summary>
    /// Index into NPCName, animList and animCtrlList, from 0 to 4. It stays 0 until SetInfo changes
    /// it.
    /// </summary>
    public int curHunterIdx;

    GameObject mapGO;
    GameObject mapTok;
    GameObject mapGroud;
    Transform NPCRoot;

    /// <summary>
    /// -1 means SetInfo has never switched hunters. Otherwise it holds the slot that was current
    /// before the last switch.
    /// </summary>
    int lastHunterIdx = -1;

    List<int> NPCIdList = new List<int>();
    /// <summary>
    /// Child names under Jiuguan_NPCRoot. The array order fixes each NPC's slot index, its
    /// smParamAry row and its position in animList.
    /// </summary>
    string[] NPCName = new string[]{ "LieRenWWA", "LeiNuo", "LuoAn", "DaXianZ", "GaiEr" };
    //相机移动参数
    float[,] smParamAry = new float[,]{
        { 11.38f, 5.28f, 0.56f },
        { 11.38f, 2.7f, -0.06f },
        { 11.38f, 2.7f, 0.9f },
        { 11.38f, 2.7f, 0.56f },
        { 11.38f, 2.7f, 0.21f }
    };

    /// <summary>
    /// 动画播放器
    /// </summary>
    List<Animator> animList = new List<Animator>();

    /// <summary>
    /// Parallel to animList. DoAnim uses it to look up clip lengths by state name.
    /// </summary>
    List<AnimatorOverrideController> animCtrlList = new List<AnimatorOverrideController>();

    bool isHunter;
    /// <summary>
    /// 是否处于猎人地图
    /// </summary>
    public bool IsHunter
    {
        get { return isHunter; }
    }
    /// <summary>
    /// 当前卡牌兑换比率
    /// </summary>
    public int curCardPrice;
    /// <summary>
    /// 是否忽略次数判断
    /// </summary>
    public bool isIgnoreTradeCnt = false;
    public OnInitFinish onInitFinish;
    public OnHunterChanged onHunterChanged;
    /// <summary>
    /// 邀请猎人的花费
    /// </summary>
    public int InvitePrice { get { return DataListManager.inst.GetData("TavernConfig", 1).GetInt("InviteHunterNum"); } }

    /// <summary>
    /// 刷新次数花费
    /// </summary>
    public int TradeCntCost { get { return DataListManager.inst.GetData("HunterValueExchangeRate", PLAYER.Currrencise[CurrenciesType.HunterBuyFreq] + 1).GetInt("DiamondCost"); } }

    /// <summary>
    /// 今天总交易次数
    /// </summary>
    public int TotalTradeCnt { get { return PLAYER.CurrentActorInfo.VIPData.GetInt("HunterBuyFreq"); } }
    /// <summary>
    /// Each request type keeps one stored callback. A new request replaces the old callback, so
    /// only the latest caller gets the reply.
    /// </summary>
    NET.Callback_Request<PKS_ZC_ADD_DEALNUM> buyCntCallback;
    NET.Callback_Request<PKS_ZC_CARD_DEAL> buyCardCallback;
    NET.Callback_Request<PKS_ZC_INVITE_HUNTER> inviteCallback;
    NET.Callback_Request<PKS_ZC_TAVERN_BOX_INFO> boxInfoCallback;
    NET.Callback_Request<PKS_ZC_GET_TAVERN_BOX> buyBoxCardCallback;
    #region Init
    public void Init()
    {
        // The price is set from the current slot before the map loads.
        UpdateCardPrice();
        StartCoroutine(DoMap());
    }
    IEnumerator DoMap()
    {
        // The additively loaded objects do not exist right away, so Find is polled each frame
        // until the root appears.
        Application.LoadLevelAdditive("new_d_hunter");
        mapGO = GameObject.Find("h_jiuguan");
        while (!mapGO)
        {
            mapGO = GameObject.Find("h_jiuguan");
            yield return new WaitForEndOfFrame();
        }
        isHunter = true;

        mapTok = GameObject.Find("h_jiuguan_tok");
        mapGroud = GameObject.Find("h_jiuguan_groud");
        // Moves the whole map far from the normal world, offsetting the two surface meshes
        // slightly upward.
        mapGO.transform.position = new Vector3(-999f, 0, -999f);
        mapTok.transform.position = new Vector3(-999f, 0.05f, -999f);
        mapGroud.transform.position = new Vector3(-999f, 0.05f, -999f);

        NPCRoot = GameObject.Find("Jiuguan_NPCRoot").transform;
        for (int i = 0; i < NPCName.Length; i++)
        {
            Transform t = NPCRoot.Find(NPCName[i]).transform;

            PKS_ZC_NPC_INFO info = new PKS_ZC_NPC_INFO();
            // Gives the NPCs ids counting down from int.MaxValue, so slot 4 gets int.MaxValue - 4.
            // Recover uses the same list to remove them.
            info.instance_id = int.MaxValue - i;
            info.npcName = NPCName[i];
            info.quest_type = PKS_ZC_NPC_INFO.TYPE_QUEST.NONE;
            info.x = t.position.x + mapGO.transform.position.x;
            info.y = t.position.z + mapGO.transform.position.z;

            Singleton<CharacterManager>.inst.BindNPC(info);
            NPCIdList.Add(info.instance_id);
        }
        for (int i = 0; i < NPCIdList.Count; i++)
        {
            Actor actor = Singleton<CharacterManager>.inst.GetActor(NPCIdList[i]);
            // BindNPC creates the actor later, so each lookup waits frame by frame until it
            // exists.
            while (!(bool)actor)
            {
                actor = Singleton<CharacterManager>.inst.GetActor(NPCIdList[i]);
                yield return new WaitForEndOfFrame();
            }
            actor.SetVisibleTitle(false);
            actor.enabled = false;

            AnimClipPath animClips = NPCRoot.Find(NPCName[i]).transform.GetComponent<AnimClipPath>();
            Animator actorAnimator = actor.GetComponentInChildren<Animator>();
            // Builds a per-NPC copy of the shared hunter controller. Each clip in AnimClipPath
            // replaces the base clip with the same name.
            AnimatorOverrideController overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = Singleton<ResManager>.inst.ResLoad("Character/BaseAnimator/Hunter Animator Controller", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            actorAnimator.runtimeAnimatorController = overrideController;
            actor.overrideController = overrideController;
            ZALVEROUtil.ForEach<AnimationClip>(animClips.anims, delegate(AnimationClip anim)
            {
                if (anim)
                {
                    overrideController[anim.name] = anim;
                }
            });

            // Waits one frame so the new controller is in place before the first CrossFade.
            yield return new WaitForEndOfFrame();
            // The current hunter starts standing idle and the rest start seated.
            if (i == curHunterIdx)
            {
                actorAnimator.CrossFade(actor.Info.jobID + "_Idle", 0.1f, 0, 0f);
            }
            else
            {
                actorAnimator.CrossFade(actor.Info.jobID + "_Sit", 0.1f, 0, 0f);
            }
            animList.Add(actorAnimator);
            animCtrlList.Add(overrideController);

            //模型移动
            shader_mananger sm = actor.GetComponent<shader_mananger>();
            sm.distanceAway = smParamAry[i, 0];
            sm.distanceUp = smParamAry[i, 1];
            sm.targetHeight = smParamAry[i, 2];
        }

        // Fires only after all five NPCs are set up, so listeners can rely on animList being full.
        if (onInitFinish != null)
        {
            onInitFinish();
        }

        Singleton<MapManager>.inst.SetMeshCollider(mapTok.GetComponent<MeshCollider>());

        Singleton<ZooGameCamera>.inst.MoveMainCamera(false);
        Singleton<ZooGameCamera>.inst.smooth = 100;
        Singleton<ZooGameCamera>.inst.Init(mapGO.transform, ZooGameCamera.CameraMode.Fixed);
        Singleton<ZooGameCamera>.inst.distance = 10.69f;
        Singleton<ZooGameCamera>.inst.angle_x = 12.66f;
        Singleton<ZooGameCamera>.inst.heightOffset = 2.08f;
        Singleton<ZooGameCamera>.inst.widthOffset = -0.8f;
    }
    #endregion

    #region Recover
    public void Recover()
    {
        // Stops coroutines first so that DoMap and DoAnim do not touch objects that are about to
        // be destroyed. NPCRoot must have been found by DoMap, or the destroy call below has no
        // object to use.
        StopAllCoroutines();

        onHunterChanged = null;
        GameObject.DestroyImmediate(mapGO);
        GameObject.DestroyImmediate(mapTok);
        GameObject.DestroyImmediate(mapGroud);
        GameObject.DestroyImmediate(NPCRoot.gameObject);

        isHunter = false;
        Singleton<MapManager>.inst.RecoverMeshCollider();
        // Returns the camera to following the player with the default smoothing.
        Singleton<ZooGameCamera>.inst.Init(PLAYER.CurrentActor.transform, ZooGameCamera.CameraMode.Default);
        Singleton<ZooGameCamera>.inst.widthOffset = 0;
        Singleton<ZooGameCamera>.inst.MoveMainCamera(false);
        Singleton<ZooGameCamera>.inst.smooth = 5;
        foreach (int id in NPCIdList)
        {
            Singleton<CharacterManager>.inst.RemoveActor(id);
        }
        NPCIdList.Clear();
        animList.Clear();
        animCtrlList.Clear();
    }
    #endregion

    #region SetInfo
    public delegate void OnInitFinish();
    public void SetInfo(PKS_ZC_TAVERN_INFO msg)
    {
        restTradeCnt = msg.DealNum;
        // Maps InviteIndex to a slot. Values 1 to 5 give slots 0 to 4, 6 gives slot 3 and 7 gives
        // slot 4, and any value above 5 also sets isIgnoreTradeCnt. For example, 7 becomes slot 4
        // with the flag set.
        int newHunterIdx = msg.InviteIndex == 6 ? 3 : (msg.InviteIndex == 7 ? 4 : msg.InviteIndex - 1);
        // The previous slot is recorded only when the slot or the flag changes, or on the first
        // call. Repeated identical messages therefore keep lastHunterIdx pointing at the earlier
        // hunter.
        if (newHunterIdx != curHunterIdx || (msg.InviteIndex > 5) != isIgnoreTradeCnt || lastHunterIdx == -1)
        {
            lastHunterIdx = curHunterIdx;
            curHunterIdx = newHunterIdx;
            //判断忽略交易次数的猎人类型
            if (msg.InviteIndex > 5)
            {
                isIgnoreTradeCnt = true;
            }
            else
            {
                isIgnoreTradeCnt = false;
            }
        }
    }
    public delegate void OnHunterChanged();
    #endregion

    /// <summary>
    /// 呼叫下一个猎人
    /// </summary>
    public void CallNextHunter()
    {
        UpdateCardPrice();
        // Does nothing until DoMap has filled animList, so calling it before the map loads is
        // harmless.
        if (animList.Count > curHunterIdx)
        {
            animList[curHunterIdx].CrossFade(NPCName[curHunterIdx] + "_Stand", 0.1f, 0, 0f);
            // Plays Stand and then switches to Idle once that clip has finished.
            StartCoroutine(DoAnim(curHunterIdx, "Stand", "_Idle"));
            if (onHunterChanged != null)
            {
                onHunterChanged();
            }
        }
    }

    /// <summary>
    /// Polls each frame until the override clip for name1 has run its length plus half a second. A
    /// 2-second Act clip therefore switches after about 2.5 seconds. It then cross-fades to NPCName
    /// plus name2 and, if a method name is given, sends it to this GameObject.
    /// </summary>
    IEnumerator DoAnim(int hunterIdx, string name1, string name2, string method = "", object arg = null)
    {
        float lastTime = Time.time;
        float curAnimLen = animCtrlList[hunterIdx][name1].length;
        while (Time.time - lastTime < curAnimLen + 0.5f)
        {
            yield return new WaitForEndOfFrame();
        }
        animList[hunterIdx].CrossFade(NPCName[hunterIdx] + name2, 0.1f, 0, 0f);
        if (!string.IsNullOrEmpty(method))
        {
            if (arg != null)
            {
                SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                SendMessage(method, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    #region Function
    #region BuyTradeCnt
    /// <summary>
    /// Buys the trade cnt.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void BuyTradeCnt(NET.Callback_Request<PKS_ZC_ADD_DEALNUM> callback = null)
    {
        // The request goes out before the callback is stored. OnBuyTradeCnt invokes whatever
        // callback is stored when the reply is handled.
        NET.GAME_REQ.Request_HunterBuyCnt();
        buyCntCallback = callback;
    }
    public void OnBuyTradeCnt(PKS_ZC_ADD_DEALNUM msg)
    {
        if (buyCntCallback != null)
        {
            buyCntCallback(msg);
        }
    }
    #endregion
    #region BuyMonsterCard
    /// <summary>
    /// Buys the monster card.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void BuyMonsterCard(NET.Callback_Request<PKS_ZC_CARD_DEAL> callback = null)
    {
        NET.GAME_REQ.Request_HunterBuyCard();
        buyCardCallback = callback;
    }
    public void OnBuyMonsterCard(PKS_ZC_CARD_DEAL msg)
    {
        if (msg.Result == PKS_ZC_CARD_DEAL.RESULT.SUCCESS)
        {
            //有NPC在动作交易时，优先用交易中NPC的
            lastHunterIdx = lastHunterIdx != -1 ? lastHunterIdx : 0;
            animList[lastHunterIdx].CrossFade(NPCName[lastHunterIdx] + "_Act", 0.1f, 0, 0f);
            // On success the buyer's callback is delayed until the Act animation finishes and the
            // NPC sits down.
            StartCoroutine(DoAnim(lastHunterIdx, "Act", "_Sit", "ExeBuyCardCallback", msg));
        }
        else
        {
            // A failed deal skips the animation and reaches the callback at once.
            SendMessage("ExeBuyCardCallback", msg);
        }
    }
    void ExeBuyCardCallback(PKS_ZC_CARD_DEAL msg)
    {
        if (buyCardCallback != null)
        {
            buyCardCallback(msg);
        }
    }
    #endregion
    #region InvitateHunter
    /// <summary>
    /// Invitates the hunter.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void InvitateHunter(NET.Callback_Request<PKS_ZC_INVITE_HUNTER> callback = null)
    {
        NET.GAME_REQ.Request_HunterInvite();
        inviteCallback = callback;
    }
    public void OnInvitateHunter(PKS_ZC_INVITE_HUNTER msg)
    {
        if (msg.Result == PKS_ZC_INVITE_HUNTER.RESULT.SUCCESS)
        {
            // Seats every NPC first.
            for (int i = 0; i < animList.Count; i++)
            {
                animList[i].CrossFade(NPCName[i] + "_Sit", 0.1f, 0, 0f);
            }
            animList[lastHunterIdx].CrossFade(NPCName[lastHunterIdx] + "_Sit", 0.1f, 0, 0f);
            // Cancels pending DoAnim coroutines, including a delayed buy-card callback. It then
            // stands up whichever slot curHunterIdx holds at that moment.
            StopAllCoroutines();
            CallNextHunter();
        }
        // The callback runs whether or not the invitation succeeded.
        if (inviteCallback != null)
        {
            inviteCallback(msg);
        }
    }
    #endregion
    void UpdateCardPrice()
    {
        //确认 curHunterIdx 的五名基本猎人为（1，2，3，4，5）
        int idx = isIgnoreTradeCnt == false ? curHunterIdx + 1 : curHunterIdx + 3;
        Data data = DataListManager.inst.GetData("TavernDealExchangeRate", idx);
        curCardPrice = data.GetInt("Num");
    }

    #region OpenBox
    /// <summary>
    /// Opens the box.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void OpenBox(NET.Callback_Request<PKS_ZC_TAVERN_BOX_INFO> callback = null)
    {
        NET.GAME_REQ.Request_HunterOpenBox();
        boxInfoCallback = callback;
    }
    /// <summary>
    /// Refreshs the box.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void RefreshBox(NET.Callback_Request<PKS_ZC_TAVERN_BOX_INFO> callback = null)
    {
        NET.GAME_REQ.Request_HunterRefreshBox();
        // OpenBox and RefreshBox share one callback field, and OnBox serves both.
        boxInfoCallback = callback;
    }
    public void OnBox(PKS_ZC_TAVERN_BOX_INFO msg)
    {
        if (boxInfoCallback != null)
        {
            boxInfoCallback(msg);
        }
    }
    #endregion
    #region BuyBoxCard
    public void BuyBoxCard(NET.Callback_Request<PKS_ZC_GET_TAVERN_BOX> callback = null)
    {
        NET.GAME_REQ.Request_HunterBuyBoxCard();
        // The callback is stored here, and OnBuyBoxCard passes the reply to it.
        buyBoxCardCallback = callback;
    }
    public void OnBuyBoxCard(PKS_ZC_GET_TAVERN_BOX msg)
    {
        if (buyBoxCardCallback != null)
        {
            buyBoxCardCallback(msg);
        }
    }
    #endregion
    #endregion
}
