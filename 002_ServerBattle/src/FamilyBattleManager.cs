public class FamilyBattleManager : Singleton<FamilyBattleManager>
{
}
