public class FamilyDungeonManager
{
    private static FamilyDungeonManager mInst;
    public static FamilyDungeonManager Inst { get { if (mInst == null) mInst = new FamilyDungeonManager(); return mInst; } }
}
