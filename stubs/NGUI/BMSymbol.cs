// Stands for NGUI's BMSymbol: an emoticon of a font; typing its character sequence shows the
// sprite of that name.
public class BMSymbol
{
    public string sequence = string.Empty;
    public string spriteName = string.Empty;
}
