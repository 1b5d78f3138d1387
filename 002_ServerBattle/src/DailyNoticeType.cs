/// <summary>
/// What a daily notice of NoticeManager.ShowDailyNotice tells about.
/// </summary>
public enum DailyNoticeType
{
    Pet,
    Card,
}
