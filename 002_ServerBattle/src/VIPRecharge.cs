/// <summary>
/// Card codes and claim states share one int space, so MonthCard equals NoObtain.
/// </summary>
public static class VIPRecharge
{
    public const int MonthCard = 1;
    public const int WeekCard = 13;
    public const int ForeverCard = 14;
    public const int NoCharge = 0;//没充值
    public const int NoObtain = 1;//没领取
    public const int Obtain = 2;//领取
}
