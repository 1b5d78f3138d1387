/*
 * Base class for the ranking views selected from the left menu. Awake caches labels, sprites, the
 * grid, the bottom own-row and its texture, and hides the bottom. Subclasses override Init,
 * Select, Refresh and Deselect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用于处理左侧Rank的相应轮功能
/// </summary>
public class ListItem_RankItem : MonoBehaviour
{
    protected Dictionary<string, UILabel> mLabels;
    protected Dictionary<string, UISprite> mSprites;
    protected UIGrid grid;
    protected Transform bottom;
    protected UITexture myTexture;
    /// <summary>
    /// A string set from outside; the honor view parses it as a camp type.
    /// </summary>
    public string Param;


    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid").GetComponent<UIGrid>();
        bottom = transform.Find("Bottom");
        myTexture = bottom.Find("Texture").GetComponent<UITexture>();
        bottom.gameObject.SetActive(false);
    }

    /// <summary>
    /// 每次打开页面时调用
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// 服务器响应后调用
    /// </summary>
    public virtual void Refresh()
    {

    }

    /// <summary>
    /// 取消左侧排行榜选项后调用
    /// </summary>
    public virtual void Deselect()
    {
        // Reparenting back keeps the bottom row inside this item's hierarchy again.
        if (bottom != null)
        {
            bottom.transform.parent = transform;
        }
    }

    /// <summary>
    /// 点击左侧排行榜选项后调用
    /// </summary>
    public virtual void Select(string parent, string child)
    {
        // Moves the bottom row under the grandparent, keeping local x and z and fixing y at -249.8
        // in that parent's space.
        bottom.transform.parent = transform.parent.parent;
        bottom.transform.localPosition = new Vector3(bottom.transform.localPosition.x, -249.8f, bottom.transform.localPosition.z);
    }
}
