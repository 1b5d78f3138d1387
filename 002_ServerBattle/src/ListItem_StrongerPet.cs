/*
 * One pet slot in the strengthen view. It shows the pet's icon, a level, star or score text, and
 * an arrow that marks the slot as below the target. Init first checks whether slot index 0, 1 or 2
 * is unlocked. It then fills the slot from the pet, or clears it if there is no pet. The
 * StrongerItemInfo status and its Min and Perfect thresholds decide whether the arrow shows. Awake
 * fills the widget dictionaries, so it must run before Init.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

public class ListItem_StrongerPet : MonoBehaviour
{
    protected Dictionary<string, UILabel> mLabels;
    protected Dictionary<string, UISprite> mSprites;

    private PetInfoNew mPet;
    private StrongerItemInfo mInfo;

    public void Init(PetInfoNew pet, StrongerItemInfo info, int index)
    {
        mPet = pet;
        mInfo = info;
        // Any index other than 0, 1 or 2 is treated as unlocked.
        bool unlocked = true;
        switch (index)
        {
            case 0:
                unlocked = Verification.Verify((int)Util.Conditions.PetSlot1, PLAYER.CurrentActor);
                break;
            case 1:
                unlocked = Verification.Verify((int)Util.Conditions.PetSlot2, PLAYER.CurrentActor);
                break;
            case 2:
                unlocked = Verification.Verify((int)Util.Conditions.PetSlot3, PLAYER.CurrentActor);
                break;
        }

        if (unlocked)
        {
            if (pet != null)
            {
                mSprites["Icon"].enabled = true;
                UI.UpdateItemIconSprite(mSprites["Icon"], mPet.AtlasName, mPet.IconName);
                mSprites["Border"].spriteName = mPet.QualityBorder;
                mLabels["Lock"].text = string.Empty;
                bool tips = false;
                // The target value is Perfect once the Min target is met (MinPass). For NonePass,
                // and for any other status, it is Min.
                int value = mInfo.Min;
                if (info.Status == StrongerItemInfo.State.MinPass)
                {
                    value = mInfo.Perfect;
                }
                else if (info.Status == StrongerItemInfo.State.NonePass)
                {
                    value = mInfo.Min;
                }
                if (info.Name == "PetLevel")
                {
                    mLabels["Tip"].text = "Lv" + mPet.Level;
                    if (mPet.Level < value) tips = true;
                    else tips = false;
                }
                else if (info.Name == "PetStar")
                {
                    int quality;
                    int ignored = 0;
                    string shortName = COLOR_CARD.GetPetStarStr(mPet.Stars, out quality, out ignored, false);
                    // Stars packs a tier and a star count in steps of 40. For example, 45 gives
                    // numStar 5 and levelStar 1, so the first prefix is used and the 5 stars are
                    // compared with the target.
                    int numStar = mPet.Stars % 40;
                    int levelStar = (int)mPet.Stars / 40;
                    string strLevel = string.Empty;
                    if (levelStar == 1) { strLevel = "极·"; }
                    else if (levelStar == 2) { strLevel = "绝·"; }
                    mLabels["Tip"].text = COLOR_CARD.NQualityColor(quality + 1) + strLevel + shortName;
                    if (numStar < value) tips = true;
                    else tips = false;
                }
                else if (info.Name == "PetRefine")
                {
                    // For PetRefine only the score is shown. The arrow stays off because tips is
                    // never set for this case.
                    mLabels["Tip"].text = mPet.Score.ToString();
                }

                // PerfectPass overrides any result above and hides the arrow.
                if (info.Status == StrongerItemInfo.State.PerfectPass)
                {
                    tips = false;
                }

                if (tips)
                {
                    mSprites["Arrow"].enabled = true;
                }
                else
                {
                    mSprites["Arrow"].enabled = false;
                }
            }
            else
            {
                // An unlocked but empty slot clears the sprite names but keeps the Icon enabled
                // state as it was before.
                mSprites["Icon"].spriteName = string.Empty;
                mSprites["Border"].spriteName = string.Empty;
                mLabels["Lock"].text = string.Empty;
                mLabels["Tip"].text = string.Empty;
                mSprites["Arrow"].enabled = false;
            }
        }
        else
        {
            mSprites["Icon"].enabled = false;
            mSprites["Border"].spriteName = string.Empty;
            // A locked slot shows the unlock level for this index from
            // PLAYER.GetPetSlotUnlockLevel.
            mLabels["Lock"].text = string.Format(TEXT.LABEL("PetUnLock"), PLAYER.GetPetSlotUnlockLevel(index));
            mLabels["Tip"].text = string.Empty;
            mSprites["Arrow"].enabled = false;
        }
        //特效
        mLabels["Tip"].effectStyle = UILabel.Effect.Outline;
        // The outline is applied in every branch, so the Tip label always has the same dark
        // outline.
        mLabels["Tip"].effectColor = new Color(63f / 255f, 48f / 255f, 37f / 255f);
    }

    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void SetArrow(bool enable)
    {
        mSprites["Arrow"].enabled = enable;
    }
}
