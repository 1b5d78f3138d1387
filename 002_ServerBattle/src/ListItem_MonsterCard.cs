/*
 * Moves one card in a looping carousel of monster cards, where each card points to its neighbours
 * through leftDirItem and rightDirItem. GoRight and GoLeft tween the card to its neighbour's
 * position and scale. When that neighbour is a negative card, the card first jumps there, swaps
 * places with it in the chain, and takes the previous or next monster from Panel_MonsterList.
 * Links that may change only after the move are held in the temp fields. OnTweenOver applies them,
 * sets the final depth and notifies the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_MonsterCard : MonoBehaviour 
{
    public ListItem_MonsterCard leftDirItem;
    public ListItem_MonsterCard rightDirItem;

    /// <summary>
    /// Negative cards skip the icon lookup in Awake, so their cardIcon stays unset.
    /// </summary>
    [SerializeField]
    private bool isNegativeCard;

    /// <summary>
    /// Replacement links set by a neighbour during a wrap, applied once this card's own tween ends.
    /// </summary>
    private ListItem_MonsterCard tempRightItem = null;
    private ListItem_MonsterCard tempLeftItem = null;
    private int targetDepth = 0;

    private UISprite cardIcon;
    private UITexture cardImage;

    private TweenPosition tp;
    private bool isCheckDepth = false;

    private Share.MonsterInfo monsterInfo;

    public bool IsNegativeSide { get { return isNegativeCard; } }
    public Share.MonsterInfo MonsterInfo { get { return monsterInfo; } }

    public void Init(Share.MonsterInfo monsterInfo)
    {
        this.monsterInfo = monsterInfo;

        // A null monster shows an empty card with its icon hidden; both branches use the card_none
        // background.
        if (monsterInfo == null)
        {
            GetComponent<UISprite>().spriteName = "card_none";
            cardIcon.gameObject.SetActive(false);
        }
        else
        {
			cardIcon.spriteName = monsterInfo.icon_name;
            GetComponent<UISprite>().spriteName = "card_none";
            cardIcon.gameObject.SetActive(true);
        }
    }

    public bool GoRight()
    {
        if (rightDirItem)
        {
            if (rightDirItem.isNegativeCard)
            {
                // The left neighbour will adopt the negative card as its right link when its own
                // tween finishes.
                leftDirItem.SetTempRightItem(rightDirItem);

                // Snaps to the negative card's place so the tween below starts from there.
                transform.localPosition = rightDirItem.transform.localPosition;
                transform.localScale = rightDirItem.transform.localScale;
                SetDepth(rightDirItem.GetComponent<UISprite>().depth);

                ListItem_MonsterCard tempR = rightDirItem;
                ListItem_MonsterCard tempL = leftDirItem;

                // Swaps places with the negative card in the chain, leaving the order: old left,
                // negative card, this card, the card that was right of the negative card.
                rightDirItem = rightDirItem.rightDirItem;
                leftDirItem = rightDirItem.leftDirItem;

                tempR.rightDirItem = this;
                rightDirItem.leftDirItem = this;
                leftDirItem.leftDirItem = tempL;

                // When both this card and its new right neighbour hold data, this card shows the
                // monster that comes before the neighbour's.
                if ((monsterInfo != null) && (rightDirItem.monsterInfo != null))
                {
                    monsterInfo = UI.GetPanel<Panel_MonsterList>().GetPrevMonsterData(rightDirItem.monsterInfo);
                    Init(monsterInfo);
                }
            }

            // When growing from 0.9 to full scale, CheckDepth takes the target depth once the
            // scale catches up; otherwise the neighbour's depth is applied when the tween ends.
            if ((transform.localScale.x == 0.9f) && (rightDirItem.transform.localScale.x == 1f))
            {
                StartCoroutine(CheckDepth(rightDirItem));
            }
            else
            {
                targetDepth = rightDirItem.GetComponent<UISprite>().depth;
            }

            // The finish callback is registered on the position tween only.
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
            // Mirrors GoRight: swaps with a negative left neighbour and shows the monster after
            // the new left neighbour's one.
            if (leftDirItem.isNegativeCard)
            {
                rightDirItem.SetTempLeftItem(leftDirItem);

                transform.localPosition = leftDirItem.transform.localPosition;
                transform.localScale = leftDirItem.transform.localScale;
                SetDepth(leftDirItem.GetComponent<UISprite>().depth);

                ListItem_MonsterCard tempL = leftDirItem;
                ListItem_MonsterCard tempR = rightDirItem;

                leftDirItem = leftDirItem.leftDirItem;
                rightDirItem = leftDirItem.rightDirItem;

                tempL.leftDirItem = this;
                leftDirItem.rightDirItem = this;
                rightDirItem.rightDirItem = tempR;

                if ((monsterInfo != null) && (leftDirItem.monsterInfo != null))
                {
                    monsterInfo = UI.GetPanel<Panel_MonsterList>().GetNextMonsterData(leftDirItem.monsterInfo);
                    Init(monsterInfo);
                }
            }

            if ((transform.localScale.x == 0.9f) && (leftDirItem.transform.localScale.x == 1f))
            {
                StartCoroutine(CheckDepth(leftDirItem));
            }
            else
            {
                targetDepth = leftDirItem.GetComponent<UISprite>().depth;
            }

            tp = TweenPosition.Begin(gameObject, Panel_Mount.itemDuration, leftDirItem.transform.localPosition);
            TweenScale.Begin(gameObject, Panel_Mount.itemDuration, leftDirItem.transform.localScale);
            tp.AddOnFinished(OnTweenOver);
        }

        return true;
    }

    public void SetTempRightItem(ListItem_MonsterCard target)
    {
        tempRightItem = target;
    }

    public void SetTempLeftItem(ListItem_MonsterCard target)
    {
        tempLeftItem = target;
    }

    void Awake()
    {
        if (isNegativeCard == false)
        {
            // The icon child is Sprite_Icon plus the last character of this object's name; an
            // object ending in 3 uses Sprite_Icon3.
            cardIcon = transform.Find("Sprite_Icon" + transform.name.Substring(transform.name.Length - 1, 1)).GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Polls once per frame until this card's x scale reaches the target's, then copies the
    /// target's depth; isCheckDepth stops OnTweenOver from overriding it.
    /// </summary>
    private System.Collections.IEnumerator CheckDepth(ListItem_MonsterCard target)
    {
        isCheckDepth = true;

        while (true)
        {
            if (transform.localScale.x >= target.transform.localScale.x)
            {
                SetDepth(target.GetComponent<UISprite>().depth);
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
        // Clears every finish callback, because Begin reuses the tween and AddOnFinished would
        // otherwise stack handlers across moves.
        while (tp.onFinished.Count > 0)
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

        UI.GetPanel<Panel_MonsterList>().CardTweenFinish();
    }

    private void SetDepth(int depth)
    {
        GetComponent<UISprite>().depth = depth;
        // The icon is kept one layer above the card background.
        cardIcon.depth = depth + 1;
    }
}
