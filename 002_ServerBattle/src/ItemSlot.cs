/// <summary>
/// Slots of the look array a preview character is built from (ZooUtil.MakePreviewCharacter).
/// </summary>
public static class ItemSlot
{
    public enum Type
    {
        HAIR = 0,
        HAIR_COLOR,
        EYE,
        WEAPON_L,
        WEAPON_R,
        HEAD_TOP,
        HEAD_MIDDLE,
        HEAD_BOTTOM,
        MOUNT,
        ROOT
    }
}
