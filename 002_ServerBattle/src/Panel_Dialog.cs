/*
 * Shows one row of the "Dialog" table: the speaker caption, the text, an optional portrait and an
 * optional completion stamp. The stamp plays its sound, stays fully visible for m_show_duration,
 * fades out over m_fadeout_duration and then disables itself.
 */
using UnityEngine;
using DataProperty;

public class Panel_Dialog : IPanel
{
    UILabel   m_label_talk; 
    UILabel   m_label_talker;
    UISprite  m_sprite_image;
    UISprite  m_sprite_complete;

    float     m_elapsed_time;
    float     m_show_duration    = 2.0f;
    float     m_fadeout_duration = 2.0f;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Dialog>(this);

        EnableFade(0.25f, 0.25f);

        m_label_talk      = transform.FindChild("Label_Talk").GetComponent<UILabel>();
        m_label_talker    = transform.FindChild("Label_Talker").GetComponent<UILabel>();
        m_sprite_image    = transform.FindChild("Sprite_Portrait").GetComponent<UISprite>();
        m_sprite_complete = transform.FindChild("Sprite_Complete").GetComponent<UISprite>();
    }

    protected override void OnUpdate()
    {
        if(m_sprite_complete.enabled) 
        {
            m_elapsed_time += Time.deltaTime;

            // Example: at 3 s, (3 - 2) / 2 = 0.5, so alpha is 0.5. From 4 s on the value clamps to
            // 1 and alpha becomes 0. Before 2 s the negative value clamps to 0, so the stamp is
            // fully shown.
            float alive = Mathf.Clamp01((m_elapsed_time - m_show_duration) / m_fadeout_duration);
            float alpha = 1.0f - alive;
            m_sprite_complete.color = new Color(1.0f,1.0f,1.0f, alpha);

            if(alpha == 0.0f) 
            {
                m_sprite_complete.enabled = false;
            }
        }
    }

    public  void  BindDialog(string key)
    {
        Data dialog = DataListManager.inst.GetData("Dialog", key);

        if(dialog != null)
        {
            string caption = dialog.GetString("Caption");
            string imgName = dialog.GetString("ImgName");
            string talk    = dialog.GetString("Text");
            m_label_talk.text   = talk;
            m_label_talker.text = caption;
            // The literal "None" in ImgName means no portrait.
            if(imgName != "None") 
            {
                m_sprite_image.enabled = true;
                m_sprite_image.spriteName = imgName;
            }
            else
            {
                m_sprite_image.enabled = false;
            }

            // Only the exact, case-sensitive string "true" counts as complete.
            bool isComplete = dialog.GetString("Complete") == "true";
            m_sprite_complete.enabled = isComplete;

            if(isComplete) 
            {
                m_sprite_complete.audio.Play();
            }

            // The timer restarts for each bound dialog, so every stamp gets the full show and fade
            // time.
            m_elapsed_time = 0.0f;
        }
        else 
        {
            // An unknown key hides the panel instead of showing stale text.
            SetVisible(false);
        }
    }
}
