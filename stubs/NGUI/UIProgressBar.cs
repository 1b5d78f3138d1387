// Stands for NGUI's UIProgressBar.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
}
