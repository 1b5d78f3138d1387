/*
 * Drives one quest-list row in one of two modes: a quest mode filled by OnInit(Quest), and a tip
 * mode filled by OnInit(tips, icon) that hides the "Normal" child and shows the "Text" label and
 * sprite. Awake caches labels and sprites by child name and hooks the row click, so it must run
 * before either OnInit. The click handler chooses its mode from whether the "Text" label is
 * enabled. A tip row opens a panel chosen by m_icon, while a quest row hands its quest to
 * PLAYER.curQuestInfo and marks it pressed. DetroyClose slides the row away and destroys it once
 * the slide ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Widget_QuestItem : MonoBehaviour
{
    public Quest quest;
    
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    public string m_icon;
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        
        UIEventListener.Get(gameObject).onClick = OnQuestClick;
    }

    /// <summary>
    /// The mode check rests on the "Text" label's enabled flag, which OnInit(tips, icon) sets. An
    /// m_icon value that matches no case does nothing on click.
    /// </summary>
    void OnQuestClick(GameObject go)
    {
        ///任務引導
        if (mLabels["Text"].enabled)
        {

            switch (m_icon)
            {
                // The pet and mount cases open the same preview panel and differ only in the id
                // passed to PetInfoNew.
                case "activity_btn_pet":
                    Panel_PetPreviewNew petpreview = UI.GetPanel<Panel_PetPreviewNew>();
                    petpreview.Init(new PetInfoNew(40033103, 1));
					petpreview.SetVisible(true, false);
                    break;
                case "activity_btn_job":
                    SOUND.PlaySound(SOUND_PATH.BtnClick1);
                    
                    Panel_JobChangingNew jobPanel = UI.GetPanel<Panel_JobChangingNew>();
                    jobPanel.SetVisible(true);
                    break;
                case "activity_btn_camp":
                    SOUND.PlaySound(SOUND_PATH.BtnClick1);
                    Panel_CampSelect campPanel = UI.GetPanel<Panel_CampSelect>();
                    campPanel.Init(true);
                    campPanel.SetVisible(true);
                    break;
                case "activity_btn_mount":
					Panel_PetPreviewNew mountpreview = UI.GetPanel<Panel_PetPreviewNew>();
                    mountpreview.Init(new PetInfoNew(50029099, 1));
					mountpreview.SetVisible(true, false);
                    break;
            }
        }
        else
        {
            // In quest mode the row's quest becomes the player's current quest, and Pressed is
            // then set through PLAYER.curQuestInfo.
            PLAYER.curQuestInfo = quest;
            PLAYER.curQuestInfo.Pressed = true;
        }
    }
    public void OnInit(Quest quest)
    {
        this.quest = quest;
        mLabels["mainlabel1"].text = quest.Name;
        mSprites["maincomplete"].enabled = quest.IsComplete;

        // KILL and COLLECT quests show the completion text once complete and progress otherwise.
        // Other types show the completion text, ACTIVITY progress, or the bare objective. For
        // example, 3 of 10 gives the objective followed by "(3/10)" between COLOR.NRed and
        // COLOR.NEnd.
        string field = quest.data.GetString("prog_type1");
		if (field == "KILL" || field == "COLLECT")
		{
			if (quest.IsComplete == true)
			{
				mLabels["mainlabel2"].text = quest.Complete;
			}
			else
			{
				mLabels["mainlabel2"].text = quest.Objective + COLOR.NRed + "(" + quest.CurCount + "/" + quest.TotalCnt + ")" + COLOR.NEnd;
			}
		}
		else
		{
            if (quest.IsComplete == true)
            {
                mLabels["mainlabel2"].text = quest.Complete;
            }
            else if (field == "ACTIVITY")
            {
                mLabels["mainlabel2"].text = quest.Objective + COLOR.NRed + "(" + quest.CurCount + "/" + quest.TotalCnt + ")" + COLOR.NEnd;
            }
            else
            {
                mLabels["mainlabel2"].text = quest.Objective;
            }
		}
    }

    public void OnInit(string tips, string icon)
    {
        m_icon = icon;
        // Tip mode hides the normal quest layout and switches the row background to "quest_bg_03".
        transform.Find("Normal").gameObject.SetActive(false);
        mLabels["Text"].text = tips;
        mLabels["Text"].enabled = true;
        mSprites["Text"].spriteName = m_icon;
        mSprites["Text"].enabled = true;
        
        UISprite bg = gameObject.GetComponent<UISprite>();
        bg.spriteName = "quest_bg_03";
    }

    public void DetroyClose()
    {
        // The tween and the coroutine wait both last 0.2 seconds, so the object is destroyed when
        // the slide finishes.
        TweenPosition.Begin(this.gameObject, 0.2f, new Vector3(-270, -60, 0));
        StartCoroutine(Detroy_delay());
    }

    IEnumerator Detroy_delay()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(this.gameObject);
    }

    public void OnInvalidate()
    {
    }
}
