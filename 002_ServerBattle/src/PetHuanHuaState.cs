/// <summary>
/// Four display states; Checked is zero and so the default.
/// </summary>
public enum PetHuanHuaState
{
    Checked,
    UnChecked,
    Highlight,
    Shadow
}
