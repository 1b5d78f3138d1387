/*
 * Moves pet cards in a looping carousel with the same neighbour links, temp links and depth
 * handling as ListItem_MonsterCard, notifying Panel_Mount when a move ends. Each card's texture
 * material is loaded from the Card_Pet resources. When a card wraps past a negative card, a clone
 * stays where the card was and tweens toward targetItem while fading out. Meanwhile the card
 * itself fades back in from the far side. OnTweenOver destroys the clone after the panel has been
 * notified.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_MountCard : MonoBehaviour 
{
    public ListItem_MountCard leftDirItem;
    public ListItem_MountCard rightDirItem;

    [SerializeField]
    private bool isNegativeCard;

    private ListItem_MountCard tempRightItem = null;
    private ListItem_MountCard tempLeftItem = null;
    private int targetDepth = 0;

    /// <summary>
    /// Set only on non-negative cards in Awake. It is this card's own texture, so SetDepth writes
    /// to the same widget twice and the texture ends at depth plus one.
    /// </summary>
    private UITexture cardIcon;

    /// <summary>
    /// The clone made during a wrap, which lives until OnTweenOver destroys it; targetItem is the
    /// slot it tweens toward.
    /// </summary>
    private GameObject myCopy;
    private ListItem_MountCard targetItem;

    private TweenPosition tp;
    private bool isCheckDepth = false;

    private Share.PetInfo petInfo;

    public bool IsNegativeSide { get { return isNegativeCard; } }
    public Share.PetInfo PetInfo { get { return petInfo; } }

    public void Init(Share.PetInfo petInfo)
    {
        this.petInfo = petInfo;

        if (petInfo == null)
        {
			// A null pet shows the pet_back material; otherwise the material named by the pet's
			// IconName is loaded.
			cardIcon.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Card_Pet/pet_back", typeof(Material)) as Material;
        }
        else
        {
			cardIcon.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Card_Pet/" + petInfo.PetData.GetString("IconName"), typeof(Material)) as Material;
        }
    }

    public bool GoRight()
    {
        if (rightDirItem)
        {
            if (rightDirItem.isNegativeCard)
            {
                leftDirItem.SetTempRightItem(rightDirItem);

                // Clones this card at its current place, so a copy can animate out while the card
                // reappears past the negative card.
                myCopy = (GameObject)Instantiate(gameObject);
                myCopy.transform.parent = transform.parent;
                myCopy.transform.localPosition = transform.localPosition;
                myCopy.transform.localScale = transform.localScale;

                // Resolved before relinking, through the left link of the card that is right of
                // the negative card.
                targetItem = rightDirItem.rightDirItem.leftDirItem;

                // Hidden and snapped to the negative card's place; the alpha tween below brings it
                // back to 1.
                GetComponent<UITexture>().alpha = 0;
                transform.localPosition = rightDirItem.transform.localPosition;
                transform.localScale = rightDirItem.transform.localScale;
                SetDepth(rightDirItem.GetComponent<UITexture>().depth);

                ListItem_MountCard tempR = rightDirItem;
                ListItem_MountCard tempL = leftDirItem;

                // Swaps places with the negative card in the chain, leaving the order: old left,
                // negative card, this card, the card that was right of the negative card.
                rightDirItem = rightDirItem.rightDirItem;
                leftDirItem = rightDirItem.leftDirItem;

                tempR.rightDirItem = this;
                rightDirItem.leftDirItem = this;
                leftDirItem.leftDirItem = tempL;

                // When both cards hold data, this card takes the pet before the new right
                // neighbour's pet, as supplied by Panel_Mount.
                if ((petInfo != null) && (rightDirItem.petInfo != null))
                {
                    petInfo = UI.GetPanel<Panel_Mount>().GetPrevPetData(rightDirItem.petInfo);
                    Init(petInfo);
                }
            }

            // A card growing from 0.9 to 1 gets its depth from CheckDepth; otherwise it takes the
            // neighbour's depth when the tween ends.
            if ((transform.localScale.x == 0.9f) && (rightDirItem.transform.localScale.x == 1f))
            {
                StartCoroutine(CheckDepth(rightDirItem));
            }
            else
            {
                targetDepth = rightDirItem.GetComponent<UITexture>().depth;
            }

            // Runs only after a wrap: the clone moves to targetItem and fades to 0 while this card
            // fades to 1 over the same duration.
            if (myCopy)
            {
                TweenPosition.Begin(myCopy, Panel_Mount.itemDuration, targetItem.transform.localPosition);
                TweenScale.Begin(myCopy, Panel_Mount.itemDuration, targetItem.transform.localScale);
                TweenAlpha.Begin(myCopy, Panel_Mount.itemDuration, 0);
                TweenAlpha.Begin(gameObject, Panel_Mount.itemDuration, 1);
            }

            tp = TweenPosition.Begin(gameObject, Panel_Mount.itemDuration, rightDirItem.transform.localPosition);
            TweenScale.Begin(gameObject, Panel_Mount.itemDuration, rightDirItem.transform.localScale);
            tp.AddOnFinished(OnTweenOver);
        }

        // Returns true whether or not the card moved.
        return true;
    }

    public bool GoLeft()
    {
        if (leftDirItem)
        {
            // Mirrors the wrap in GoRight, toward the left, taking the pet after the new left
            // neighbour's one.
            if (leftDirItem.isNegativeCard)
            {
                rightDirItem.SetTempLeftItem(leftDirItem);

                myCopy = (GameObject)Instantiate(gameObject);
                myCopy.transform.parent = transform.parent;
                myCopy.transform.localPosition = transform.localPosition;
                myCopy.transform.localScale = transform.localScale;

                targetItem = leftDirItem.leftDirItem.rightDirItem;

                GetComponent<UITexture>().alpha = 0;
                transform.localPosition = leftDirItem.transform.localPosition;
                transform.localScale = leftDirItem.transform.localScale;
                SetDepth(leftDirItem.GetComponent<UITexture>().depth);

                ListItem_MountCard tempL = leftDirItem;
                ListItem_MountCard tempR = rightDirItem;

                leftDirItem = leftDirItem.leftDirItem;
                rightDirItem = leftDirItem.rightDirItem;

                tempL.leftDirItem = this;
                leftDirItem.rightDirItem = this;
                rightDirItem.rightDirItem = tempR;

                if ((petInfo != null) && (leftDirItem.petInfo != null))
                {
                    petInfo = UI.GetPanel<Panel_Mount>().GetNextPetData(leftDirItem.petInfo);
                    Init(petInfo);
                }
            }

            if ((transform.localScale.x == 0.9f) && (leftDirItem.transform.localScale.x == 1f))
            {
                StartCoroutine(CheckDepth(leftDirItem));
            }
            else
            {
                targetDepth = leftDirItem.GetComponent<UITexture>().depth;
            }

            if (myCopy)
            {
                TweenPosition.Begin(myCopy, Panel_Mount.itemDuration, targetItem.transform.localPosition);
                TweenScale.Begin(myCopy, Panel_Mount.itemDuration, targetItem.transform.localScale);
                TweenAlpha.Begin(myCopy, Panel_Mount.itemDuration, 0);
                TweenAlpha.Begin(gameObject, Panel_Mount.itemDuration, 1);
            }

            tp = TweenPosition.Begin(gameObject, Panel_Mount.itemDuration, leftDirItem.transform.localPosition);
            TweenScale.Begin(gameObject, Panel_Mount.itemDuration, leftDirItem.transform.localScale);
            tp.AddOnFinished(OnTweenOver);
        }

        return true;
    }

    public void SetTempRightItem(ListItem_MountCard target)
    {
        tempRightItem = target;
    }

    public void SetTempLeftItem(ListItem_MountCard target)
    {
        tempLeftItem = target;
    }

    void Awake()
    {
        if (isNegativeCard == false)
        {
            cardIcon = GetComponent<UITexture>();
        }
    }

    /// <summary>
    /// Waits frame by frame until this card's x scale reaches the target's, then copies its depth,
    /// which OnTweenOver then leaves alone.
    /// </summary>
    private System.Collections.IEnumerator CheckDepth(ListItem_MountCard target)
    {
        isCheckDepth = true;

        while (true)
        {
            if (transform.localScale.x >= target.transform.localScale.x)
            {
                SetDepth(target.GetComponent<UITexture>().depth);
                break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private void OnTweenOver()
    {
        // tp is checked before its callbacks are cleared, so a missing tween does not throw.
        while (tp && (tp.onFinished.Count > 0))
        {
            tp.RemoveOnFinished(tp.onFinished[0]);
        }

        if (isCheckDepth == false) SetDepth(targetDepth);
        isCheckDepth = false;

        if (tempRightItem)
        {
            rightDirItem = tempRightItem;
            tempRightItem = null;
        }
        if (tempLeftItem)
        {
            leftDirItem = tempLeftItem;
            tempLeftItem = null;
        }

        UI.GetPanel<Panel_Mount>().CardTweenFinish();

        // A destroyed clone tests false, so later moves skip the clone tweens until the next wrap
        // creates a new one.
        if (myCopy)
        {
            DestroyImmediate(myCopy);
        }
    }

    private void SetDepth(int depth)
    {
        GetComponent<UITexture>().depth = depth;
        cardIcon.depth = depth + 1;
    }
}
