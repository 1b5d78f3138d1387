/*
 * A quest list row filled from a PKS_ZC_QUEST server message. Awake caches the child widgets and
 * hides the timer and the complete button. Bind looks the quest up in the Quest table and fills
 * the title, rewards, timer and complete button, and it stops early when no entry exists. Process,
 * called by the owner, moves the countdown forward from the wall-clock time recorded at bind, and
 * the complete button sends a completion request.
 */
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using System;
using UnityEngine;
                
public class ListItem_Quest : MonoBehaviour
{
    PKS_ZC_QUEST m_quest_info;
    UILabel m_label_title;
    UILabel m_label_exp;
    UILabel m_label_gold;
    UISprite m_frame;
    GameObject m_group_card;
    UILabel m_label_card_name;
    UISprite m_sprite_card;
    Transform m_group_leftTime;
    UISprite m_gauge_leftTime;
    UILabel m_label_leftTime;
    GameObject m_button_complete;
    /// <summary>
    /// Time limit in seconds. Zero means no countdown, and Process does nothing while it stays
    /// zero.
    /// </summary>
    float m_duration;
    /// <summary>
    /// Local time at which BindLeftTime started the countdown. Elapsed time is measured from this
    /// value.
    /// </summary>
    DateTime m_begin_time = new DateTime();    

    void Awake()
    {
        this.m_frame = this.transform.FindChild("Sprite_Frame").GetComponent<UISprite>();
        this.m_label_title = this.transform.FindChild("Label_Title").GetComponent<UILabel>();
        this.m_label_exp = this.transform.FindChild("Label_Exp").GetComponent<UILabel>();
        this.m_label_gold = this.transform.FindChild("Label_Gold").GetComponent<UILabel>();
        this.m_group_card = this.transform.FindChild("Group_Card").gameObject;
        this.m_sprite_card = this.m_group_card.transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
        this.m_label_card_name = this.m_group_card.transform.FindChild("Label_Name").GetComponent<UILabel>();
        this.m_group_leftTime = this.transform.FindChild("Group_LeftTime");
        this.m_gauge_leftTime = this.m_group_leftTime.FindChild("Gauge").GetComponent<UISprite>();
        this.m_label_leftTime = this.m_group_leftTime.FindChild("Label").GetComponent<UILabel>();
        this.m_group_leftTime.gameObject.SetActive(false);        
        this.m_button_complete = this.transform.FindChild("Button_Complete").gameObject;
        this.m_button_complete.SetActive(false);
    }

    /// <summary>
    /// deltaTime is not used; elapsed time comes from DateTime.Now. Example: a duration of 60 with
    /// 15 seconds gone gives a fill of 0.75 and a label of 45 seconds. Once the quest is complete,
    /// the duration is set to zero and the timer stops.
    /// </summary>
    public void Process( float deltaTime )
    {
        if( this.m_duration > 0f )
        {
            if( this.m_quest_info.is_complete )
            {
                this.m_duration = 0f;
                this.m_group_leftTime.gameObject.SetActive(false);
            }
            else            
            {
                TimeSpan timeSpan = DateTime.Now.Subtract(this.m_begin_time);
                float elapsed_sec = (float)timeSpan.TotalSeconds;
                float ratio = elapsed_sec / this.m_duration;
                float time_left_sec = Mathf.Max(0f, this.m_duration - (float)timeSpan.TotalSeconds);
                this.m_gauge_leftTime.fillAmount = 1f - ratio;
                this.m_label_leftTime.text = "剩余时间为: " + (int)time_left_sec + " 秒";
            }
        }
    }

    public void Bind( PKS_ZC_QUEST quest )
    {
        this.m_quest_info = quest;
        // If the table has no entry, the widgets keep their earlier content, but m_quest_info
        // already refers to the new quest.
        Data quest_info = DataListManager.inst.GetData("Quest", quest.quest_id);

        if (quest_info == null)
        {
            return;
        }

        this.BindProperty(quest, quest_info);
        this.BindReward(quest_info);
        this.BindLeftTime(quest);
        this.BindCompleteButton(quest, quest_info);
    }

    /// <summary>
    /// Resets the timer state first, so rebinding a quest without time_limit hides the countdown. A
    /// positive time_limit restarts the countdown from now.
    /// </summary>
    void BindLeftTime( PKS_ZC_QUEST quest )
    {
        this.m_duration = 0;
        this.m_group_leftTime.gameObject.SetActive(false);

        Data data = DataListManager.inst.GetData("Quest", quest.quest_id);
        if (data != null)
        {
            int timeLimit = data.GetInt( "time_limit" );
            if( timeLimit > 0 )
            {
                this.m_duration = timeLimit;
                this.m_begin_time = DateTime.Now;
                this.m_group_leftTime.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A card_id of 0 means no card reward. With a card, the frame grows from 160 to 200 to make
    /// room for the card group, and a positive card_level is added in green, so level 3 adds " +3".
    /// </summary>
    void BindReward( Data quest_info )
    {
        int cardID = quest_info.GetInt("card_id");
        int cardLevel = quest_info.GetInt("card_level");
        Data card = null;

        if( cardID != 0 )
        {
            card = DataListManager.inst.GetData("Card", cardID);
        }

        this.m_group_card.SetActive(card != null);
        this.m_frame.height = (card == null ? 160 : 200);

        if( card != null )
        {
            this.m_sprite_card.spriteName = "s_" + card.GetString("icon");
            this.m_label_card_name.text = card.GetString("ItemName");
            if( cardLevel > 0 )
            {
                // [00CC00] and [-] are NGUI colour markup around the level text.
                this.m_label_card_name.text += "[00CC00]" + " +" + cardLevel + "[-]";
            }
        }

        this.m_label_exp.text = "Exp " + quest_info.GetInt("exp");
        this.m_label_gold.text = "Gold " + quest_info.GetInt("gold");
    }

    /// <summary>
    /// The button is shown only for a completed quest whose row has no complete_trigger value.
    /// Nothing here hides it, so otherwise it keeps whatever state it had before.
    /// </summary>
    void BindCompleteButton(PKS_ZC_QUEST quest, Data data)
    {
        if (quest.is_complete)
        {
            string str = data.Get("complete_trigger");
            if (str == null)
            {
                this.m_button_complete.SetActive(true);
            }
        }
    }
        
    /// <summary>
    /// Builds the title in yellow, followed by a completion marker and caption_complete, or by
    /// caption_objective while the quest is in progress. It reads m_quest_info, which Bind has
    /// already set to this quest.
    /// </summary>
    void BindProperty(PKS_ZC_QUEST quest, Data data)
    {
        string title = data.GetString("caption_title");
        string text = "[FFFF00]" + title + "[-]";

        if (m_quest_info.is_complete)
        {
            text += " (完成)";
            text += "\n";
            text += data.GetString("caption_complete");
        }
        else
        {
            text += "\n";
            text += data.GetString("caption_objective");
        }

        for (int i = 1; i <= 5 ; i++)
        {
            string prog_type = "prog_type" + i.ToString();
            string type = data.Get(prog_type);

            if( type != null )
            {
                if (type != "NONE")
                {
                    {
                        string prog_id = "prog_id" + i.ToString();
                        string prog_arg = "prog_arg" + i.ToString();
                        string id = data.Get(prog_id);
                        string text_id = id;
                        string text_type = type;

                        if (text_id != "NONE")
                        {
                            text_type = text_type + "." + text_id;
                        }                                                

                        int arg = data.GetInt(prog_arg);
                    }
                }
            }
        }

        this.m_label_title.text = text;
    }

    public void OnButton_Complete()
    {
        // Clicks do nothing before a quest is bound or while it is incomplete.
        if (this.m_quest_info != null && m_quest_info.is_complete)
        {
            NET.GAME_REQ.QuestComplete(this.m_quest_info.quest_id);
        }
    }
}
