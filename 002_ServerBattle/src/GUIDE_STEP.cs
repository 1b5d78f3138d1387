/// <summary>
/// Steps that a closing panel reports back to the running guide through its GuideBackList.
/// </summary>
public enum GUIDE_STEP
{
    WONDERLAND_MAP = 1,
}
