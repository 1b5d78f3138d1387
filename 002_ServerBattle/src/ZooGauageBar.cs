using UnityEngine;

/// <summary>
/// The bar over an actor's head in the UI title group: name, NPC icon, hp bar, camp mark, title
/// and gem. It follows the actor through the world camera onto the UI camera.
/// </summary>
public class ZooGauageBar : MonoBehaviour
{
    private UILabel m_name;
    private UISprite m_icon;
    private UISlider m_hp;
    private UISprite m_camp;
    private UILabel m_title;
    private UISprite m_titleSprite;
    private UISprite m_gem;
    private float m_offsetX;
    private float m_offsetY;

    void Awake()
    {
        m_name = FindWidget<UILabel>("Label_Name");
        m_icon = FindWidget<UISprite>("Sprite_Icon");
        m_hp = FindWidget<UISlider>("Slider_HP");
        m_camp = FindWidget<UISprite>("Sprite_Camp");
        m_title = FindWidget<UILabel>("Label_Title");
        m_titleSprite = FindWidget<UISprite>("Sprite_Title");
        m_gem = FindWidget<UISprite>("Sprite_Gem");
    }

    /// <summary>
    /// icon is the NPC's icon sprite (null: none); the hp bar shows only for what can be fought.
    /// </summary>
    public void Init(string name, string icon, float offsetX, float offsetY, bool isTrigger, bool showHp, int id,
        Color nameColor, string campIcon, string title, bool isTexture, Color titleColor)
    {
        m_offsetX = offsetX;
        m_offsetY = offsetY;

        if (m_name != null)
        {
            m_name.text = name;
            m_name.color = nameColor;
        }
        if (m_icon != null)
        {
            m_icon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
            if (!string.IsNullOrEmpty(icon))
                m_icon.spriteName = icon;
        }
        if (m_hp != null)
            m_hp.gameObject.SetActive(!isTrigger && showHp);

        UpdateCampIcon(campIcon);
        SetCampVisible(false);
        ChangeTitle(title, isTexture, titleColor);
    }

    public void SetState(int hp, int maxHp, bool isShowHp)
    {
        if (m_hp == null)
            return;

        m_hp.value = maxHp > 0 ? Mathf.Clamp01((float)hp / maxHp) : 0f;
        if (isShowHp)
            m_hp.gameObject.SetActive(hp < maxHp);
    }

    public void OnRevive()
    {
        if (m_hp != null)
            m_hp.value = 1f;
    }

    public void SetCampVisible(bool isVisible)
    {
        if (m_camp != null)
            m_camp.gameObject.SetActive(isVisible && !string.IsNullOrEmpty(m_camp.spriteName));
    }

    public void UpdateCampIcon(string campIcon)
    {
        if (m_camp != null)
            m_camp.spriteName = campIcon;
    }

    /// <summary>
    /// A title is either text or, with isTexture, the name of its sprite; empty hides it.
    /// </summary>
    public void ChangeTitle(string title, bool isTexture, Color color)
    {
        bool hasTitle = !string.IsNullOrEmpty(title);
        if (m_title != null)
        {
            m_title.gameObject.SetActive(hasTitle && !isTexture);
            m_title.text = isTexture ? string.Empty : title;
            m_title.color = color;
        }
        if (m_titleSprite != null)
        {
            m_titleSprite.gameObject.SetActive(hasTitle && isTexture);
            if (hasTitle && isTexture)
                m_titleSprite.spriteName = title;
        }
    }

    /// <summary>
    /// gem is the gem id; "0" or empty hides it.
    /// </summary>
    public void ShowGem(string gem)
    {
        if (m_gem == null)
            return;

        bool hasGem = !string.IsNullOrEmpty(gem) && gem != "0";
        m_gem.gameObject.SetActive(hasGem);
        if (hasGem)
            m_gem.spriteName = "gem_" + gem;
    }

    public void BindPosition(Vector3 worldPosition)
    {
        Camera worldCamera = Singleton<ZooGameCamera>.inst.mainCamera;
        if (worldCamera == null || UICamera.currentCamera == null)
            return;

        Vector3 wp = worldPosition + new Vector3(m_offsetX, m_offsetY, 0f);
        wp = worldCamera.WorldToViewportPoint(wp);
        wp = UICamera.currentCamera.ViewportToWorldPoint(wp);
        wp.z = 0f;
        transform.position = wp;
    }

    private T FindWidget<T>(string name) where T : Component
    {
        Transform child = transform.Find(name);
        return child != null ? child.GetComponent<T>() : null;
    }
}
