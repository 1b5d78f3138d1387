// Stands for NGUI's UISlider: a progress bar that can be dragged (see UIProgressBar).
public class UISlider : UIProgressBar
{
}
