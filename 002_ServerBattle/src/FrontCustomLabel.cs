/// <summary>
/// The text label of a front-screen chat line.
/// </summary>
public class FrontCustomLabel : UILabel
{
}
