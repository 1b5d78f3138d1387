/*
 * Shows the top three entries of the honor battle ranking in three reusable slots named Fir, Sec
 * and Third. Awake caches each slot's name label, score label, camp sprite and root object, and
 * takes the HonorBattleManager singleton. OnEnable then redraws from the manager's RankInfos
 * whenever that list is non-empty. Callers can also redraw all slots at once, or push a single
 * RankInfo into one slot by its rank number.
 */
using UnityEngine;


/// <summary>
/// 荣誉战场的排名信息显示，可重复利用
/// </summary>
public class Widget_HonorBattleInfo : MonoBehaviour {

    /// <summary>
    /// 保存单个玩家信息
    /// </summary>
    private class Info {
        public UILabel Name;
        public UILabel Score;
        public UISprite Camp;
        public GameObject Parent;
    }

    /// <summary>
    /// 战场管理器
    /// </summary>
    private HonorBattleManager mManager;
    /// <summary>
    /// 第一名
    /// </summary>
    private Info mFir = new Info();
    /// <summary>
    /// 第二名
    /// </summary>
    private Info mSec = new Info();
    /// <summary>
    /// 第三名
    /// </summary>
    private Info mThird = new Info();

    void Awake() {
        Transform trans = transform.FindChild("Fir");
        InitPlayerInfo(trans,mFir);
        trans = transform.FindChild("Sec");
        InitPlayerInfo(trans, mSec);
        trans = transform.FindChild("Third");
        InitPlayerInfo(trans, mThird);
        mManager = Singleton<HonorBattleManager>.inst;
    }

    void OnEnable() {
        // Skipped when the manager is missing or has no ranks, so the slots keep whatever they
        // last showed.
        if (mManager == null || mManager.RankInfos.Count <= 0)
            return;
        UpdatePlayerInfo();
    }

    private void InitPlayerInfo(Transform parent, Info info){
        info.Name = parent.FindChild("Label_Name").GetComponent<UILabel>();
        info.Score = parent.FindChild("Label_Score").GetComponent<UILabel>();
        info.Camp = parent.FindChild("Sprite_Camp").GetComponent<UISprite>();
        info.Parent = parent.gameObject;
    }

    /// <summary>
    /// 更新玩家信息
    /// </summary>
    public void UpdatePlayerInfo() {
        // Reads entries 0, 1 and 2 directly, so RankInfos must hold at least three entries when
        // this runs.
        UpdateSingleInfo(mFir,mManager.RankInfos[0]);
        UpdateSingleInfo(mSec, mManager.RankInfos[1]);
        UpdateSingleInfo(mThird, mManager.RankInfos[2]);
    }

    /// <summary>
    /// 更新单个玩家的信息
    /// </summary>
    private void UpdateSingleInfo(Info info, HonorBattleManager.RankInfo rank) {
        // An entry with an empty name hides the whole slot; otherwise the slot is shown and filled
        // in.
        if (rank.Name != string.Empty) {
            info.Parent.gameObject.SetActive(true);
            info.Name.text = rank.Name;
            // TEXT.LABEL("HonorScore") serves as the format string, and the score is its first
            // argument.
            info.Score.text = string.Format(TEXT.LABEL("HonorScore"),rank.Score);
            // Camp 1 and 2 pick their sprites; any other value keeps whatever sprite the slot
            // showed before, since the widget is reused.
            if (rank.Camp == 1)
                info.Camp.spriteName = "zylm";
            else if (rank.Camp == 2)
                info.Camp.spriteName = "hjwd";
        }
        else {
            info.Parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 特别调用
    /// </summary>
    /// <param name="index">1为第一名2为第二名3为第三名</param>
    public void UpdateSingleInfo(HonorBattleManager.RankInfo rank,int index) {
        // The index picks the slot: 1 is first, 2 second and 3 third, and it must be one of these
        // for info to be set.
        Info info=null;
        if (index == 1)
            info = mFir;
        else if (index == 2)
            info = mSec;
        else if (index == 3)
            info = mThird;

        if (rank.Name != string.Empty) {
            info.Parent.gameObject.SetActive(true);
            info.Name.text = rank.Name;
            info.Score.text = string.Format(TEXT.LABEL("HonorScore"), rank.Score);
            if (rank.Camp == 1)
                info.Camp.spriteName = "zylm";
            else if (rank.Camp == 2)
                info.Camp.spriteName = "hjwd";
        }
        else {
            info.Parent.gameObject.SetActive(false);
        }
    }

}
