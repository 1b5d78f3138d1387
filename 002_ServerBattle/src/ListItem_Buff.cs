/*
 * Shows one buff icon with a duration fill. Bind sets the icon from the buff's Info row and hides
 * the fill, and Processs, ticked externally, shows and updates the fill only while the packet
 * reports a positive total and remaining time.
 */
using UnityEngine;

public class ListItem_Buff : MonoBehaviour
{
    private UISprite m_sprite_icon = null;

    private UISprite m_sprite_duration = null;

    private UISprite m_sprite_activate = null;

    private Buff m_buff = null;

    public Buff Status { get { return m_buff; } }

    void Awake()
    {
        m_sprite_icon = transform.FindChild("Sprite_icon").GetComponent<UISprite>();
        m_sprite_duration = transform.FindChild("Sprite_Duration").GetComponent<UISprite>();
        m_sprite_activate = transform.FindChild("Sprite_Activate").GetComponent<UISprite>();


    }

    /// <summary>
    /// Binding null clears the reference but leaves the sprites as they were.
    /// </summary>
    public void Bind(Buff buff)
    {
        m_buff = buff;

        if (m_buff != null)
        {
            m_sprite_icon.spriteName = m_buff.Info.GetString("Icon");
            m_sprite_duration.gameObject.SetActive(false);
        }
    }

    public void Processs(float deltaTime)
    {
        if (m_buff != null)
        {
            // Both times must be positive, so untimed buffs show no fill and the division below
            // never divides by zero.
            bool activable = m_buff.Packet.TotalActiveTime > 0f && m_buff.Packet.LifeTime > 0f;
            if (activable)
            {
                // SetActive is only called when the state changes, not every tick.
                if (m_sprite_duration.gameObject.activeSelf == false)
                    m_sprite_duration.gameObject.SetActive(true);

                // The fill is the remaining fraction. For example, a LifeTime of 3 with a
                // TotalActiveTime of 10 gives 0.3.
                float gaugeTime = Mathf.Clamp01(m_buff.Packet.LifeTime / m_buff.Packet.TotalActiveTime);
                m_sprite_duration.fillAmount = (float)gaugeTime;
            }
            else
            {
                if (m_sprite_duration.gameObject.activeSelf == true)
                    m_sprite_duration.gameObject.SetActive(false);
            }
        }
    }
}
