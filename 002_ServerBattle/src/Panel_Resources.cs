using UnityEngine;

/// <summary>
/// The resource bar over the other panels: gold, diamonds and stamina (Widget_Resources), kept in
/// step with every currency change while it is shown.
/// </summary>
public class Panel_Resources : IPanel
{
    Widget_Resources mWidget;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Resources>(this);
        mWidget = GetComponentInChildren<Widget_Resources>(true);
        mWidget.OnInit();
    }

    protected override void OnOpen()
    {
        PLAYER.RefreshCurrenciesTask -= Invalidate;
        PLAYER.RefreshCurrenciesTask += Invalidate;
        Invalidate();
    }

    protected override void OnClose()
    {
        PLAYER.RefreshCurrenciesTask -= Invalidate;
    }

    protected override void OnInvalidate()
    {
        mWidget.OnInvalidate();
    }

    protected override void OnUpdate()
    {
        mWidget.OnUpdate();
    }
}
