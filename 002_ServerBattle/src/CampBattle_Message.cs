/// <summary>
/// What a camp battle notice tells; its number is the state that Panel_CampBattle.Init shows
/// (1 countdown, 2 fight, 3 all points taken, 4 result). For Panel_CampBattleEntry the
/// server's step 1 is the hall-of-fame broadcast and any other step the normal one.
/// </summary>
public enum CampBattle_Message
{
    NotifyHall = 1,
    AreaChange = 2,
    AllDone = 3,
    Equal = 4,
}
