/*
 * Fills a monster card list item from an IMonsterCard_ItemInfo. Init stores the card and its
 * quality, then sets the stars, the race texture, the tag and frame sprites, the name and up to
 * four ability lines. The type argument picks the layout: 1 shows the name, 2 hides the texture
 * and shows the ability lines, and any other value shows the texture without a name. Awake caches
 * the child labels and sprites into string-keyed dictionaries, so it must run before Init,
 * AddDepth or the star and text updates.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_OgreCard : MonoBehaviour
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    public IMonsterCard_ItemInfo mOgreCard;
    UITexture myTexture;
    int mQuality;
    Transform mTrans;
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mTrans = transform;
        myTexture = mTrans.GetComponentInChildren<UITexture>();
    }

    /// <summary>
    /// Shifts every cached label and sprite, plus the texture, by num, so the whole card moves up
    /// or down the draw order as one unit.
    /// </summary>
    public void AddDepth(int num)
    {
        foreach (UILabel label in mLabels.Values)
        {
            label.depth += num;
        }
        foreach (UISprite sprite in mSprites.Values)
        {
            sprite.depth += num;
        }
        myTexture.depth += num;
    }

    public void Init(IMonsterCard_ItemInfo m, int type = 0)
    {
        mOgreCard = m;
        mQuality = m.MyQuality;
        StarInit(mOgreCard.Star);
        Texture2D t = Singleton<ResManager>.inst.ResLoad("UI/MonsterCard/" + m.Race, typeof(Texture2D)) as Texture2D;
        myTexture.mainTexture = t;
        myTexture.gameObject.SetActive(true);
        mSprites["cardTpye"].spriteName = "tp" + m.Tag;
        // Frame sprite names are numbered from 1, so quality 0 gives "kuang1".
        mSprites["kuang"].spriteName = "kuang" + (m.MyQuality + 1);
        // UpdatePropertyDescription runs last because, for type 2, it hides the texture that was
        // just made active above.
        UpdateName(type);
        UpdatePropertyDescription(type);
    }

    /// <summary>
    /// Reads mOgreCard.MaxStar, so mOgreCard must be set first. With Star 3 and MaxStar 5, slots
    /// 1–3 get the 55x55 full star, slots 4–5 get the 58x54 empty star, and slot 6 is hidden. Six
    /// Star slots are expected.
    /// </summary>
    public void StarInit(int num)
    {
        for (int i = 1; i <= num; i++)
        {
            mSprites["Star" + i].spriteName = "star";
            mSprites["Star" + i].SetDimensions(55, 55);
            mSprites["Star" + i].gameObject.SetActive(true);
        }
        for (int i = num + 1; i <= mOgreCard.MaxStar; i++)
        {
            mSprites["Star" + i].spriteName = "star_empty";
            mSprites["Star" + i].SetDimensions(58, 54);
            mSprites["Star" + i].gameObject.SetActive(true);
        }
        for (int i = mOgreCard.MaxStar + 1; i <= 6; i++)
        {
            mSprites["Star" + i].gameObject.SetActive(false);
        }
    }

    public void SetTextureColor(Color color)
    {
        myTexture.color = color;
    }

    void UpdateName(int type)
    {
        if (type == 1)
        {
            mLabels["Name"].text = mOgreCard.Name;
        }
        else
        {
            mLabels["Name"].text = string.Empty;
        }
    }

    void UpdatePropertyDescription(int type)
    {
        if (type == 2)
        {
            myTexture.gameObject.SetActive(false);
            mLabels["Ablilty1"].gameObject.SetActive(true);
        }
        else
        {
            myTexture.gameObject.SetActive(true);
            mLabels["Ablilty1"].gameObject.SetActive(false);
        }

        // The inner loops carry index forward, and the last one pushes it to 5, so the outer body
        // runs one pass. For example, two properties and one buff fill Ablilty1–3 and clear
        // Ablilty4. A null entry ends its array early.
        for (int index = 1; index <= 4; index++)
        {
            for (int i = 0; i < mOgreCard.Property.Length; i++)
            {
                if (mOgreCard.Property[i] == null)
                    break;
                mLabels["Ablilty" + index].text = mOgreCard.Property[i].Name + "+" + mOgreCard.Property[i].Value;
				// Enabled entries use a light beige and disabled ones a mid grey; the buff loop
				// below uses the same pair.
				if( mOgreCard.Property[i].IsEnable )
					mLabels["Ablilty" + index].color = new Color( 230f/255f ,216f/255f, 198f/255f);
				else
					mLabels["Ablilty" + index].color = new Color( 128f/255f , 128f/255f, 128f/255f);
                index++;
            }

            for (int i = 0; i < mOgreCard.Buff.Length; i++)
            {
                if (mOgreCard.Buff[i] == null)
                    break;
                mLabels["Ablilty" + index].text = mOgreCard.Buff[i].Description;

                if( mOgreCard.Buff[i].IsEnable )
                    mLabels["Ablilty" + index].color = new Color( 230f/255f ,216f/255f, 198f/255f);
                else
                    mLabels["Ablilty" + index].color = new Color( 128f/255f , 128f/255f, 128f/255f);
                index++;
            }
            for (int i = index; i <= 4; i++)
            {
                mLabels["Ablilty" + i].text = string.Empty;
                index++;
            }
        }
    }

    void UpdataNameColor()
    {
        mLabels["Name"].text = mOgreCard.Name;
    }

    public void playEffAnim()
    {
        // The effect prefab name ends in the quality saved by Init. The copy sits at the origin of
        // the "Item" child and is destroyed after 1.6 seconds.
        GameObject effect = Instantiate(Singleton<ResManager>.inst.ResLoad("Effect/UI/effect/UI_effect/UI_effect_chongwukapaixiangqian" + mQuality, typeof(GameObject))) as GameObject;
        if (effect != null)
        {
            effect.transform.parent = transform.Find("Item");
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            Destroy(effect, 1.6f);
        }
    }
}
