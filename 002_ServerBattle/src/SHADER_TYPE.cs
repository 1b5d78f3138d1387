/// <summary>
/// Two shader kinds; DIFFUSE is zero and so the default.
/// </summary>
public enum SHADER_TYPE
{
    DIFFUSE,
    GRADIENT
}
