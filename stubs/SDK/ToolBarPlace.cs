// Stands for the platform SDK's floating tool bar positions (namespace game).
namespace game
{
    public enum ToolBarPlace
    {
        kToolBarTopLeft,
        kToolBarTopRight,
        kToolBarMidLeft,
        kToolBarMidRight,
        kToolBarBottomLeft,
        kToolBarBottomRight
    }
}
