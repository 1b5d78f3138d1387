/// <summary>
/// Two render modes; paste is zero and so the default.
/// </summary>
public enum RenderType
{
    paste,
    blend
}
