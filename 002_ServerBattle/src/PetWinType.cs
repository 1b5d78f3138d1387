/// <summary>
/// The pet panel page a caller opens it on (Panel_Pet.Init): the partners page with their skills,
/// or the draw (treasure) page.
/// </summary>
public static class PetWinType
{
    public const int PetSkillWin = (int)Enum_PetTab.伙伴;
    public const int PetTreseaWin = (int)Enum_PetTab.抽取;
}
