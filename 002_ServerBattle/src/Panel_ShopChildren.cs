/*
 * Hosts two shop sub-panels. OnAwake finds the preview and detail children and passes this host to
 * each. Open calls show the host if it is hidden, and Close deactivates both children before
 * hiding the host.
 */
using UnityEngine;

public class Panel_ShopChildren : IPanel
{
	private Panel_ShopPreview preview;
	private Panel_ShopDetail detail;

	public Panel_ShopChildren() {}

	public void OpenPreview(IGoods goods)
	{
		if (!IsVisible()) SetVisible(true);
		preview.Open(goods);
	}

	public void OpenDetail(IGoods goods)
	{
		if (!IsVisible()) SetVisible(true);
		detail.Open(goods);
	}

	public void Close()
	{
		preview.gameObject.SetActive(false);
		detail.gameObject.SetActive(false);
		SetVisible(false);
	}

    /// <summary>
    /// Gives the children a way to refresh the shop system panel.
    /// </summary>
    public void RefreshShop()
    {
        var panel = UI.GetPanel<Panel_ShopSystem>();
        panel.OnRefresh();
    }

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_ShopChildren>(this);
		preview = transform.Find("Panel_ShopPreview").GetComponent<Panel_ShopPreview>();
        preview.Init(this);
		detail = transform.Find("Panel_ShopDetail").GetComponent<Panel_ShopDetail>();
		detail.Init(this);
	}
}
