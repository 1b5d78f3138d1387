/*
 * Shows the currently equipped monster cards in up to six fixed slots. OnAwake caches the slot
 * transforms GameObject1 to GameObject6 and hooks the back button. Each OnOpen destroys the cards
 * built the last time. For every filled entry in MonsterCardControl.equipedList it then creates a
 * card in the matching slot and drops that slot from y 480 to y 0 over 0.2 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_Agreement : IPanel 
{
	Dictionary< string, UILabel> mLabels;
	Dictionary< string, UISprite> mSprites;

    List<Transform> mGameObject = new List<Transform>();
    List<ListItem_OgreCard> mItem = new List<ListItem_OgreCard>();
	
	protected override void OnAwake()
	{
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		UIEventListener.Get(mSprites["BackBtn"].gameObject).onClick = OnClickBack;
        for (int i = 1; i <= 6; i++)
        {
            mGameObject.Add(transform.Find("GameObject" + i));
        }
	}
	
    protected override void OnOpen()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        if(mItem!=null)
        {
            foreach(ListItem_OgreCard item in mItem)
            {
                Destroy(item.gameObject);
            }
            mItem.Clear();
        }
        // Slot i pairs with equipedList[i], so EnabledCount must stay at six or below; an empty
        // entry leaves its slot untouched.
        for( int i=0;i<MonsterCardControl.EnabledCount;++i)
        {
            if (MonsterCardControl.equipedList[i] != null)
            {
                mGameObject[i].transform.localPosition = new Vector2(mGameObject[i].transform.localPosition.x, 480);
                var obj = UI.CreateListItem<ListItem_OgreCard>(mGameObject[i], Vector3.zero);
                obj.Init(MonsterCardControl.equipedList[i], 2);
                mItem.Add(obj);
                TweenPosition.Begin(mGameObject[i].gameObject, 0.2f, new Vector2(mGameObject[i].transform.localPosition.x, 0));
            }
        }
    }
	
	private void OnClickBack(GameObject go)
	{
        SetVisible(false, false, false);
	}
}
