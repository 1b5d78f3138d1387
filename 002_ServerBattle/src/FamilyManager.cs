public class FamilyManager
{
    private static FamilyManager mInst;
    public static FamilyManager Inst { get { if (mInst == null) mInst = new FamilyManager(); return mInst; } }
}
