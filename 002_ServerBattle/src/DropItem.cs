/*
 * Drives one loot drop from spawn to pickup. The drop appears near the source actor with a
 * floating label, then flies into the receiving actor while shrinking. Init reads timing and range
 * settings from the Drop table row for the drop type, places the drop at a random point around the
 * source's hit dummy, and builds a UI label object. The owner calls Process every frame with the
 * elapsed time until IsEnd turns true, and then Release destroys both the label and the drop.
 * Process runs the visible phase, the switch to moving and the per-frame flight in
 * MoveToCharacter, all timed by one elapsed-time counter that is reset between phases.
 */
using UnityEngine;
using Holoville.HOTween;

public class DropItem : MonoBehaviour
{
    public AudioClip dropSound;
	public GameObject mDrop;
    public GameObject mMove;
    /// <summary>
    /// The numeric values are the row ids looked up in the Drop table.
    /// </summary>
    public enum DropType
    {
        GOLD = 1,
        ITEM = 2,
        EXP = 3,
        PET = 4,
    }
    /// <summary>
    /// These defaults stay in effect only when InitParam gets no Drop row; otherwise it overwrites
    /// every one of them.
    /// </summary>
    private float mStartDuration = 0.1f;//开始延时
    private float mStartMove = 3f;//开始移动延时
    private float mNearRange = 2f;
    private float mCloseRange = 2f;
	private float mDropRange = 1.0f;//随机掉落范围
	private Transform mTip;//提示
    private UILabel mTipLabel;
    private UILabel mFloatTip;
    /// <summary>
    /// Landing spot that the label follows during the visible phase.
    /// </summary>
    private Vector3 mFixedPos;//掉落地点
	private DropType mType;
    private Actor mFrom;
    private Actor mTo;
	private DataProperty.Data mData;
    private DataProperty.Data m_dropData;

    /// <summary>
    /// Landing point. Proximity checks measure from here, not from where the flying object
    /// currently is.
    /// </summary>
    private Vector3 m_position;
    private bool m_alreadySeen;
    private bool m_isEnd;
    public bool IsEnd
    {
        get { return m_isEnd; }
    }
    private bool m_isPlay;
    private bool m_isMoving;
    private float m_elapsedTime;
    /// <summary>
    /// Scale the object shrinks toward during its flight.
    /// </summary>
    private Vector3 dest_scale = new Vector3(0.25f, 0.25f, 0.25f);//result scale
	private float m_duration_move = 1.0f;

    private float mOffsetY = 1f;//偏移量1
    private float mOffsetX = 0.1f;//偏移量2
    public void Init(Actor from, Actor to, DropType type, int num, int rewardcount, int id = -1)
    {
        mType = type;
        HOTween.Init(true, true, true);
        mFrom = from;
        mTo = to;
        // An id selects a Card row for items and a Pet row for any other type. Without an id,
        // m_dropData stays null, yet InitTip reads it for ITEM and PET drops.
        if (id != -1)
        {
            if (type == DropItem.DropType.ITEM)
            {
                m_dropData = DataProperty.DataListManager.inst.GetData("Card", id);
            }
            else
            {
                m_dropData = DataProperty.DataListManager.inst.GetData("Pet", id);
            }
        }
		mData = DataProperty.DataListManager.inst.GetData("Drop", (int)type);
		InitParam(mData, rewardcount);
        // Starts at the source's hit dummy so the random landing point is spread around it.
        transform.position = from.GetDummyHit().position;
        if (dropSound != null)
        {
            SOUND.PlaySound(dropSound);
        }
		// mDropRange here already includes the reward-count adjustment from InitParam.
		m_position = Singleton<MapManager>.inst.GetRandomPosition(transform.position, mDropRange);
		transform.position = m_position;
        mFixedPos = new Vector3(m_position.x, m_position.y, m_position.z);
        m_isEnd = false;
        mDrop = transform.FindChild("drop").gameObject;
        mMove = transform.FindChild("move").gameObject;
        InitTip(type, num, m_position);
        // Everything starts hidden; Process reveals it after the start delay.
        mDrop.SetActive(false);
        mMove.SetActive(false);
        mTip.gameObject.SetActive(false);
        mTipLabel.gameObject.SetActive(false);
        mFloatTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Estimates how long a drop of this type lasts: the start delay, move delay and move duration
    /// from its Drop row, plus 0.3 seconds. Example: 0.1 + 3 + 1 + 0.3 gives 4.4 seconds. The
    /// default type 2 is ITEM.
    /// </summary>
    public static float GetDelayTime(int type = 2)
    {
        var data = DataProperty.DataListManager.inst.GetData("Drop", type);
        float time = 0;
        time += data.GetFloat("startDelay");
        time += data.GetFloat("moveDelay");
        time += data.GetFloat("moveDuration");
        time += 0.3f;
        return time;
    }

    public void Release()
    {
        // The label lives under the UI drop group, not under this object, so it has to be
        // destroyed separately.
        Destroy(mTip.gameObject);
        Destroy(gameObject);
    }
    public void Process(float deltaTime)
    {
        if (m_isEnd)
            return;

        // The label is re-projected each frame so it stays over the landing spot when the camera
        // moves.
        if (mTip != null && mTip.gameObject.activeSelf)
        {
            BindPosition(mFixedPos);
        }
        m_elapsedTime += deltaTime;

		if (!m_isPlay)
        {
            // Both delays are compared with time since Init, so moveDelay counts from spawn, not
            // from when the drop becomes visible.
            if (m_elapsedTime >= mStartDuration)
            {
                if (!m_alreadySeen)
                {
                    mDrop.SetActive(true);
                    mTip.gameObject.SetActive(true);
                    mTipLabel.gameObject.SetActive(true);
                    m_alreadySeen = true;
                }
                // Movement starts after the move delay, or earlier if the receiver is already
                // within nearRange of the landing spot.
                if (m_elapsedTime >= mStartMove || (IsNearTarget(mNearRange)))
                {
                    m_isPlay = true;
                    mDrop.SetActive(false);
                    mTipLabel.gameObject.SetActive(false);
                    // A drop that is not experience shows the moving effect, and shows the
                    // floating gain only when the receiver is the current player. Experience has
                    // no moving effect and always shows the floating gain.
                    if (mType != DropType.EXP)
                    {
                        mMove.SetActive(true);
                        if (mTo == PLAYER.CurrentActor)
                        {
                            mFloatTip.gameObject.SetActive(true);
                            mFloatTip.GetComponent<TweenPosition>().enabled = true;
                            mFloatTip.GetComponent<TweenAlpha>().enabled = true;
                        }
                    }
                    else
                    {
                        mFloatTip.gameObject.SetActive(true);
                        mFloatTip.GetComponent<TweenPosition>().enabled = true;
                        mFloatTip.GetComponent<TweenAlpha>().enabled = true;
                    }
                    // The clock is reset here and again when moving starts, so the flight begins
                    // at t = 0.
                    m_elapsedTime = 0;
                }
            }
        }
        else if (m_isPlay && !m_isMoving)
        {
            // Runs once, on the frame after the switch; the flight starts in the same call.
            m_isMoving = true;
            m_elapsedTime = 0;
        }
		if (m_isMoving)
        {
            MoveToCharacter();
        }
    }  
    /// <summary>
    /// A missing row leaves the field defaults in place.
    /// </summary>
    private void InitParam(DataProperty.Data data, int rewardcount)
    {
        if (data == null)
            return;
		mOffsetY = data.GetFloat("offsetY");
        mOffsetX = data.GetFloat("offsetX");
        mDropRange = data.GetFloat("dropRange");
        // The spread grows with the number of rewards and is scaled down for large batches.
        // Example: with dropRange 1, 5 rewards give 1 × 5 × 0.8 = 4, and 20 rewards give 16, then
        // 16 × 0.32 = 5.12.
        if (rewardcount > 1)
        {
            mDropRange = data.GetFloat("dropRange") * rewardcount * 0.8f;
        }
        if (rewardcount >= 20)
        {
            mDropRange = mDropRange * 0.32f;
        }
		mStartDuration = data.GetFloat("startDelay");
		mStartMove = data.GetFloat("moveDelay");
		m_duration_move = data.GetFloat("moveDuration");
		mNearRange = data.GetFloat("nearRange");
        mCloseRange = data.GetFloat("disappearRange");
    }
    private void InitTip(DropType type, int num, Vector3 pos)
    {
        // Label holds the ground text and LabelUp holds the floating gain text shown at pickup.
        GameObject go = OBJ.CreateObject("UI/DropLabel", UI.GetGroupDropItem(), true);
        mTip = go.transform;
        mTipLabel = mTip.FindChild("Label").GetComponent<UILabel>();
        mFloatTip = mTip.FindChild("LabelUp").GetComponent<UILabel>();

		string name = string.Empty;
        if (type == DropType.GOLD)
        {
            name = "Gold";
            mTipLabel.color = COLOR.WhiteColor;
            mFloatTip.color = COLOR.Coin_GlodColor;
            mTipLabel.text = num + name;
            mFloatTip.text = name + "+" + num;
        } 
        else if (type == DropType.ITEM)
        {
            name = m_dropData.GetString("ItemName");
            mTipLabel.color = GetTipColor(m_dropData.GetInt("Quality"));
            mFloatTip.color = mTipLabel.color;
            mTipLabel.text = name;
            mFloatTip.text = "+" + name;
        }
        else if (type == DropType.PET)
        {
            name = m_dropData.GetString("PetName");
            mTipLabel.color = GetTipColor(m_dropData.GetInt("Quality"));
            mFloatTip.color = mTipLabel.color;
            mTipLabel.text = name;
            mFloatTip.text = "+" + name;
        }
        else
        {
            // Experience shows no ground text, only the floating gain: larger purple type inside a
            // soul rift dungeon, smaller light-green type elsewhere.
            name = "Exp";
            if(PLAYER.IsInDungeon && 
                PLAYER.CurDungeonInfo != null && 
                PLAYER.CurDungeonInfo.DungeonType == (int)DUNGEON.TYPE.SOUL_RIFT)
            {  
                mFloatTip.color = COLOR.Tip_Purple;
                mTipLabel.text = string.Empty;
                mFloatTip.fontSize = 24;
                mFloatTip.text = name + "+" + num; 
            }
            else
            {
                mFloatTip.color = COLOR.LightGreenColor;
                mTipLabel.text = string.Empty;
                mFloatTip.fontSize = 18;
                mFloatTip.text = name + "+" + num;
            }
        }
        BindPosition(pos);
    }

    /// <summary>
    /// Qualities 2 to 8 map to tiers from green to red; any other value, including 1, falls back to
    /// white.
    /// </summary>
    private Color GetTipColor(int quality)
    {
        switch (quality)
        {
            case 2:
                return COLOR.Tip_Green;
            case 3:
                return COLOR.Tip_Blue;
            case 4:
                return COLOR.Tip_Purple;
            case 5:
                return COLOR.Tip_Orange;
            case 6:
                return COLOR.Tip_Gold;
            case 7:
                return COLOR.Tip_Pink;
            case 8:
                return COLOR.Tip_Red;
        }
        return COLOR.WhiteColor;
    }

    private void BindPosition(Vector3 pos)
    {
        // Skipped until both the game camera and the current UI camera exist; the label then stays
        // where it was.
        if (Singleton<ZooGameCamera>.inst.mainCamera != null && UICamera.currentCamera != null)
        {
            // The Drop row offsets lift and shift the anchor first. The point then goes from world
            // to viewport through the game camera, and from viewport back to world through the UI
            // camera.
            Vector3 screenPos = pos + Vector3.up * mOffsetY + Vector3.right * mOffsetX;
            screenPos = Singleton<ZooGameCamera>.inst.mainCamera.WorldToViewportPoint(screenPos);
            screenPos = UICamera.currentCamera.ViewportToWorldPoint(screenPos);
            mTip.position = screenPos;
            // Zeroing local z keeps the label on the UI plane.
            Vector3 tipPos = mTip.localPosition; tipPos.z = 0f;
            mTip.localPosition = tipPos;
        }
    }

    private bool IsNearTarget(float mNearRange)
    {
        bool isNear = false;
        if (mTo != null)
        {
            // Distance is measured in the x–z plane, between the actor's position and the landing
            // point.
            if (Util.Vec2.GetRange(mTo.Pos, new Util.Vec2(m_position.x, m_position.z)) <= mNearRange)
            {
                isNear = true;
            }
        }
        return isNear;
    }

    private void MoveToCharacter()
    {
        // Fraction of moveDuration that has elapsed, clamped to the range 0 to 1.
        float t = Mathf.Clamp01(m_elapsedTime / m_duration_move);
        Vector3 curPos = transform.position;
        Vector3 curScale = transform.localScale;

        // A missing target or hit dummy ends the drop at once instead of moving it.
        if (mTo == null)
        {
            m_isEnd = true;
            return;
        }

        if (mTo.GetDummyHit() == null)
        {
            m_isEnd = true;
            return;
        }

        if (t < 0.5f)
        {
            // Each frame lerps from the current position, not the start, so it closes the fraction
            // t of the remaining gap. Example: at t = 0.2 the object covers a fifth of the
            // distance still left. During the first half, an extra upward offset of 0.25 × (1 − t)
            // is added.
            curPos = Vector3.Lerp(curPos, mTo.GetDummyHit().position, t);
            curPos = new Vector3(curPos.x, curPos.y + 0.25f * (1 - t), curPos.z);
        }
        else
        {
            curPos = Vector3.Lerp(curPos, mTo.GetDummyHit().position, t);
        }
        curScale = Vector3.Lerp(curScale, dest_scale, t);
        transform.position = curPos;
        transform.localScale = curScale;

        // The flight ends at 85 % of the duration, or sooner if the landing spot is within
        // disappearRange of the target.
        if (t >= 0.85f || IsNearTarget(mCloseRange))
        {
            m_isEnd = true;
        }
    }

}
