/*
 * Shows one pet box reward. Init sets the icon and border, clears the name, and picks sizes and
 * name colour by kind. Pets and pieces are read as PetInfoNew, with a 130 icon and hidden
 * background; everything else is read as CardInfo, with a 110 icon and visible background.
 * setLabel fills in the name later, and playEff picks a one-second badge effect from the label
 * colour, so it depends on Init or setLabel having set that colour.
 */
using UnityEngine;
using Share;

public class ListItem_PetBoxReward : MonoBehaviour
{
    public PetBoxReward rewardInfo;
    UISprite icon;
    UISprite border;
    UILabel label;
    UISprite background;
    UILabel count;
    void Awake()
    {
        icon = transform.Find("Sprite_Icon1").GetComponent<UISprite>();
        border = transform.Find("Sprite_Border1").GetComponent<UISprite>();
        label = transform.Find("Label_Name1").GetComponent<UILabel>();
        background = transform.Find("Background").GetComponent<UISprite>();
        count = transform.Find("Label_Count").GetComponent<UILabel>();
    }

    public void Init(PetBoxReward rewardInfo)
    {
        this.rewardInfo = rewardInfo;

        UI.UpdateItemIconSprite(icon, rewardInfo.AtlasName, rewardInfo.IconName);
        border.spriteName = rewardInfo.BorderName;
        label.text = string.Empty;
        // The colour is set here even though the text stays empty until setLabel.
        if (rewardInfo.IsPet || rewardInfo.IsPiece)
        {
            PetInfoNew petInfo = rewardInfo as PetInfoNew;
            label.color = petInfo.QualityColor;
            border.SetDimensions(110, 110);
            icon.SetDimensions(130, 130);
            background.alpha = 0f;
        }
        else
        {
            CardInfo cardInfo = rewardInfo as CardInfo;
            label.color = COLOR_CARD.GetQualityColor(cardInfo.Quality);
            border.SetDimensions(110, 110);
            icon.SetDimensions(110, 110);
            background.alpha = 1f;
        }

        // Counts of 0 or 1 show nothing; a count of 3 shows "x3".
        if (rewardInfo.CurrentCount > 1)
        {
            count.text = "x" + rewardInfo.CurrentCount;
        }
        else
        {
            count.text = string.Empty;
        }
    }

    public void setLabel()
    {
        label.text = rewardInfo.ItemName;
        if (rewardInfo.IsPet || rewardInfo.IsPiece)
        {
            PetInfoNew petInfo = rewardInfo as PetInfoNew;
            label.color = petInfo.QualityColor;
        }
        else
        {
            CardInfo cardInfo = rewardInfo as CardInfo;
            label.color = COLOR_CARD.GetQualityColor(cardInfo.Quality);
        }
    }

    public void playEff()
    {
        // Only pets get an effect, and a colour matching none of the four tip colours plays none.
        if (rewardInfo != null && rewardInfo.IsPet)
        {
            if (label.color == COLOR.Tip_Green)
            {
                GameObject effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwuhuizhang_green", transform, true);
                Destroy(effect, 1f);
            }
            else if (label.color == COLOR.Tip_Blue)
            {
                GameObject effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwuhuizhang_blue", transform, true);
                Destroy(effect, 1f);
            }
            else if (label.color == COLOR.Tip_Purple)
            {
                GameObject effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwuhuizhang_purple", transform, true);
                Destroy(effect, 1f);
            }
            else if (label.color == COLOR.Tip_Orange)
            {
                GameObject effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwuhuizhang_orange", transform, true);
                Destroy(effect, 1f);
            }
        }
    }
}
