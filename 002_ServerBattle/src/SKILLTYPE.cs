/// <summary>
/// Int skill type codes, plus three string keys: This, Target and Position.
/// </summary>
public static class SKILLTYPE
{
    public const int NORMAL = 1;
    public const int TYPE3 = 3;

    // SkillCommon  
    public const string This = "This";
    public const string Target = "Target";
    public const string Position = "Position";
}
