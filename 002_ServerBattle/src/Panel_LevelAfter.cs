/*
 * Shows a monster card's upgraded form beside its current stats. OnAwake caches the panel's labels
 * and sprites by name and wires the back button. Init must then be called with the current card
 * and an experience amount. It builds a card item for the highest next stage that experience
 * reaches, then fills up to four ability rows comparing the current card's properties and buffs
 * with the upgraded card's.
 */
using System.Collections.Generic;

using UnityEngine;

public class Panel_LevelAfter : IPanel
{
    /// <summary>
    /// Keyed by child object name, so rows are reached by building names such as "Ability" plus a
    /// row number from 1 to 4.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;

    IMonsterCard_ItemInfo mMonsterCard;
    protected override void OnAwake()
    {
		mLabels = UI.GetUIElement<UILabel>( transform );
		mSprites = UI.GetUIElement<UISprite>( transform );
		UIEventListener.Get( mSprites["BackBtn"].gameObject ).onClick = OnClickBack;
		// Init creates the card item under this transform, so OnAwake must have found it before
		// Init is called.
		CardPosition = transform.Find( "CardPosition" );
    }
    public void Init(IMonsterCard_ItemInfo m,int exp)
	{
		mMonsterCard = m;
		// Destroying the previous item lets Init run again on the same panel without leaving an
		// old card behind.
		if (cardItem != null)
		{
			Destroy(cardItem.gameObject);
		}
		MonsterCard_ItemInfo nextCard = MonsterCardControl.GetHighestNextStageCard(mMonsterCard, exp);
		cardItem = UI.CreateListItem<ListItem_OgreCard>(CardPosition,Vector3.zero,null,null);
		cardItem.Init(nextCard,0);
		mLabels[ "CardName" ].text = nextCard.Name;


		// i is the next free row, and each shown property or buff advances it. The trailing loop
		// leaves i at 5 and the loop's own increment makes it 6, so the body runs once. Example:
		// two properties and one buff fill rows 1 to 3, then row 4 is hidden.
		for (int i = 1; i <= 4; i++)
		{
			int j;
			// Walks the upgraded card's properties and indexes the current card's array with the
			// same j, so that array must be at least as long. Entries the upgraded card lacks take
			// no row.
			for (j = 0; j < nextCard.Property.Length; j++)
			{
				if (mMonsterCard.Property[j] != null && nextCard.Property[j] != null)
				{
					// Equal values show a single "Name:Value" label. A changed value shows the old
					// name in Ability, the old value in AfterV, the new value in AfterAbility and
					// the Add sprite between them.
					if (mMonsterCard.Property[j].Value == nextCard.Property[j].Value)
					{
						mLabels["Ability" + i].gameObject.SetActive(true);
						mSprites["Logo" + i].spriteName = "ab" + nextCard.Property[j].ID;
						mLabels["Ability" + i].text = nextCard.Property[j].Name + ":" + nextCard.Property[j].Value;
						mSprites["Add" + i].gameObject.SetActive(false);
						mLabels["AfterAbility"+i].gameObject.SetActive(false);
						mLabels["AfterV"+i].gameObject.SetActive(false);
						
						// Enabled entries get the light text color, disabled ones gray (0x80 on
						// each channel).
						if (nextCard.Property[j].IsEnable)
						{
							mLabels["Ability" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
						}
						else
						{
							mLabels["Ability" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
						}
						i++;
					}
					else
					{
						mLabels["Ability" + i].gameObject.SetActive(true);
						mSprites["Logo" + i].spriteName = "ab" + nextCard.Property[j].ID;
						mLabels["Ability" + i].text = mMonsterCard.Property[j].Name;
						mSprites["Add" + i].gameObject.SetActive(true);
						mLabels["AfterAbility" + i].gameObject.SetActive(true);
						mLabels["AfterAbility" + i].text = nextCard.Property[j].Value.ToString();
						mLabels["AfterV" + i].gameObject.SetActive(true);
						mLabels["AfterV" + i].text = mMonsterCard.Property[j].Value.ToString();

						if (nextCard.Property[j].IsEnable)
						{
							mLabels["Ability" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
							mLabels["AfterAbility" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
						}
						else
						{
							mLabels["Ability" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
							mLabels["AfterAbility" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
						}

						i++;
					}
				}
				else if (mMonsterCard.Property[j] == null && nextCard.Property[j] != null)
				{
					mLabels["Ability" + i].gameObject.SetActive(true);
					mSprites["Logo" + i].spriteName = "ab" + nextCard.Property[j].ID;
					mLabels["Ability" + i].text = nextCard.Property[j].Name + ":" + nextCard.Property[j].Value;
					mSprites["Add" + i].gameObject.SetActive(false);
					mLabels["AfterAbility" + i].gameObject.SetActive(false);
					mLabels["AfterV" + i].gameObject.SetActive(false);
					if (nextCard.Property[j].IsEnable)
					{
						mLabels["Ability" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
					}
					else
					{
						mLabels["Ability" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
					}
					i++;
				}
			}
			int k;
			// Buffs continue on the rows after the properties and are compared by ID rather than
			// by value. A changed buff shows the old and new descriptions, and AfterV stays hidden
			// because buffs carry no number.
			for (k = 0; k < nextCard.Buff.Length; k++)
			{
				if (mMonsterCard.Buff[k] != null && nextCard.Buff[k] != null)
				{
					if (mMonsterCard.Buff[k].ID == nextCard.Buff[k].ID)
					{
						mLabels["Ability" + i].gameObject.SetActive(true);
						mLabels["Ability" + i].text = nextCard.Buff[k].Description;
						mSprites["Add" + i].gameObject.SetActive(false);
						mLabels["AfterAbility" + i].gameObject.SetActive(false);
						mLabels["AfterV" + i].gameObject.SetActive(false);
						// Unlike properties, whose logo is "ab" plus the property ID, a buff
						// supplies its own sprite name.
						mSprites["Logo" + i].spriteName = nextCard.Buff[k].Icon;
						if (nextCard.Buff[k].IsEnable)
						{
							mLabels["Ability" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
						} 
						else
						{
							mLabels["Ability" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
						}
						i++;
					}
					else
					{
						mLabels["Ability" + i].gameObject.SetActive(true);
						mLabels["Ability" + i].text = mMonsterCard.Buff[k].Description;
						mSprites["Add" + i].gameObject.SetActive(true);
						mLabels["AfterAbility" + i].gameObject.SetActive(true);
						mLabels["AfterAbility" + i].text = nextCard.Buff[k].Description;
						mLabels["AfterV" + i].gameObject.SetActive(false);
						mSprites["Logo" + i].spriteName = nextCard.Buff[k].Icon;
						if (nextCard.Buff[k].IsEnable)
						{
							mLabels["Ability" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
							mLabels["AfterAbility" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
						}
						else
						{
							mLabels["Ability" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
							mLabels["AfterAbility" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
						}
						i++;
					}
				}
				else if (mMonsterCard.Buff[k] == null && nextCard.Buff[k] != null)
				{
					mLabels["Ability" + i].gameObject.SetActive(true);
					mLabels["Ability" + i].text = nextCard.Buff[k].Description;
					mSprites["Add" + i].gameObject.SetActive(false);
					mLabels["AfterAbility" + i].gameObject.SetActive(false);
					mLabels["AfterV" + i].gameObject.SetActive(false);
					mSprites["Logo" + i].spriteName = nextCard.Buff[k].Icon;
					if (nextCard.Buff[k].IsEnable)
					{
						mLabels["Ability" + i].color = new Color(0xe6 / 255f, 0xd8 / 255f, 0xc6 / 255f);
					}
					else
					{
						mLabels["Ability" + i].color = new Color(0x80 / 255f, 0x80 / 255f, 0x80 / 255f);
					}
					i++;
				}
			}
			// Rows past the last entry are hidden, but only their Ability label is deactivated
			// here.
			for (; i <= 4; i++)
				mLabels["Ability" + i].gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Hides the panel through the base SetVisible. The card item stays until the next Init
    /// replaces it.
    /// </summary>
    private void OnClickBack( GameObject go )
    {
		SetVisible(false, false, false);
    }
    /// <summary>
    /// Parent for the card item, found by name in OnAwake.
    /// </summary>
    private Transform CardPosition;
    private ListItem_OgreCard cardItem;
}
