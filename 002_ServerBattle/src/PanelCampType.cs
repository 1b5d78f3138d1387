/// <summary>
/// The tabs of Panel_Camp, as Panel_Camp.Init takes them.
/// </summary>
public static class PanelCampType
{
    public const int Camp = 0;
    public const int Family = 1;
    public const int Lover = 2;
}
