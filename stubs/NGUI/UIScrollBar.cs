// Stands for NGUI's UIScrollBar: the bar beside a scroll view; its value (0 to 1) is the scroll
// position (see UIProgressBar).
public class UIScrollBar : UIProgressBar
{
}
