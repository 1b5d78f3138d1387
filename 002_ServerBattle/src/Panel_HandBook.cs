/*
 * Pages through the monster card handbook eight cards at a time and hands off to the hunter
 * screen. Each page change destroys the shown cards and rebuilds them from
 * MonsterCardControl.handBookDic by each entry's BookPosition, and clicking a card opens
 * Panel_OgreDetail. The hunter button shows a wait and starts HunterManager.Init. Its completion
 * callback, registered in OnAwake, releases the wait, hides this and the card main panel, closes
 * all panels and shows Panel_Hunter.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_HandBook : IPanel 
{
	Dictionary< string, UILabel> mLabels;
	Dictionary< string, UISprite> mSprites;
    int nowPage = 1;
    int nowType;
    int allPage;

    List<Transform> mGameObject = new List<Transform>();
    List<ListItem_OgreCard> showedCard = new List<ListItem_OgreCard>();
	
	protected override void OnAwake()
	{
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
        for (int i = 1; i <= 8; i++)
        {
            mGameObject.Add(transform.Find("GameObject"+i));
        }
        UIEventListener.Get(mSprites["BackBtn"].gameObject).onClick = OnClickBack;
        UIEventListener.Get(mSprites["LeftBtn"].gameObject).onClick = OnClickLeft;
        UIEventListener.Get(mSprites["RightBtn"].gameObject).onClick = OnClickRight;
        UIEventListener.Get(mSprites["HunterBtn"].gameObject).onClick = OnClickHunter;
        Singleton<HunterManager>.inst.onInitFinish = OnHunterInitFinish;
	}
	
    protected override void OnOpen()
    {
        nowPage = 1;
        UpdatePage();
    }

    private void UpdatePage()
    {
        // Ceiling division: 17 entries give (17 + 7) / 8 = 3 pages, while 16 give 2.
        allPage = (MonsterCardControl.handBookDic.Count + 7)/8;
        mLabels["Page"].text = nowPage + "/" + allPage;
        if( showedCard.Count>0)
        {
            foreach (var card in showedCard)
            {
                DestroyImmediate(card.gameObject);
            }
            showedCard.Clear();
        }
        // BookPosition is 1-based: position 10 on page 2 gives 10 - 1 = 9 = i + 8, so it lands in
        // slot i = 1. Each slot scans all entries and takes the first match, and stays empty if
        // none matches.
        for (int i = 0; i < 8; i++)
        {
            foreach (var inf in MonsterCardControl.handBookDic.Values)
            {
                if (inf.BookPosition - 1 == i + (nowPage - 1) * 8)
                {
                    var obj = UI.CreateListItem<ListItem_OgreCard>(mGameObject[i], Vector3.zero);
					UIEventListener.Get(obj.gameObject).onClick = OnClickCard;
                    obj.Init(inf, 0);
                    showedCard.Add(obj);
                    break;
                }
            }
        }
    }
	
	private void OnClickBack(GameObject go)
	{
        SetVisible(false, false, false);
	}

    private void OnClickLeft(GameObject go)
    {
        print("left");
        // Paging stops at page 1 on the left and at allPage on the right.
        if( nowPage!= 1)
        {
            --nowPage;
            UpdatePage();
        }
    }

    private void OnClickRight( GameObject go)
    {
        print("right");
        if( nowPage!=allPage)
        {
            ++nowPage;
            UpdatePage();
        }
    }

    private void OnClickCard( GameObject go)
    {
		Panel_OgreDetail panel = UI.SetVisiblePanel<Panel_OgreDetail>(true, false);
        panel.Init(go.GetComponent<ListItem_OgreCard>().mOgreCard, 3);

    }

    private void OnHunterInitFinish()
    {
        UI.ReleaseWait();
        UI.SetVisiblePanel<Panel_HandBook>(false, false);
        UI.SetVisiblePanel<Panel_MonsterCardMain>(false, false);
        UI.CloseAllPanel(false);
        Panel_Hunter panel = UI.GetPanel<Panel_Hunter>();
        panel.SetVisible(true, false, false);
    }

    private void OnClickHunter(GameObject go)
    {
        UI.Wait(true);
        Singleton<HunterManager>.inst.Init();
    }

}
