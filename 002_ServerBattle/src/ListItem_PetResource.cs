/*
 * A row for one pet type's resources, showing its name and quality stage, up to three resource
 * counts, and a badge for the reward multiple. Init fills the row and hands the counts back to the
 * caller through coinAry. Awake caches the named widgets, so it must run before Init.
 */
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class ListItem_PetResource : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    Message.Server.Game.Protocol.ZC.PKS_ZC_PetResource petResInfo;

    public void Init(Message.Server.Game.Protocol.ZC.PKS_ZC_PetResource petResInfo, out int[] coinAry)
    {
        // Always three slots; a slot with no matching resource stays 0.
        coinAry = new int[3];
        this.petResInfo = petResInfo;
        DataProperty.Data petData = DataListManager.inst.GetData("Pet", this.petResInfo.petTypeId);
        mLabels["PetName"].text = petData.GetString("PetName") + " -" + petData.GetInt("Quality") + TEXT.LABEL("Stage") + "-";
        // A null or empty Resources list shows 99 and returns 99 in coinAry[0].
        coinAry[0] = (petResInfo.Resources != null && petResInfo.Resources.Count != 0) ? petResInfo.Resources[0].Count : 99;
        mLabels["Diamond"].text = coinAry[0].ToString();
        if (petResInfo.Resources != null && petResInfo.Resources.Count > 1)
        {
            coinAry[1] = petResInfo.Resources[1].Count;
            mLabels["IQ"].text = coinAry[1].ToString();
        }
        else
        {
            // A missing second or third resource hides its label instead of showing 0.
            mLabels["IQ"].gameObject.SetActive(false);
        }

        if (petResInfo.Resources != null && petResInfo.Resources.Count > 2)
        {
            coinAry[2] = petResInfo.Resources[2].Count;
            mLabels["VirtueValue"].text = coinAry[2].ToString();
        }
        else
        {
            mLabels["VirtueValue"].gameObject.SetActive(false);
        }

        // Multiples 1 hides the badge and 2 to 4 pick a matching sprite; any other value leaves
        // the badge enabled with whatever sprite it already had.
        mSprites["Reward"].enabled = true;
        switch (petResInfo.Multiples)
        {
            case 1:
                mSprites["Reward"].enabled = false;
                break;
            case 2:
                mSprites["Reward"].spriteName = "2TReward";
                break;
            case 3:
                mSprites["Reward"].spriteName = "3TReward";
                break;
            case 4:
                mSprites["Reward"].spriteName = "4TReward";
                break;
        }

    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }
    
}
