// Stands for NGUI's UIScrollBar.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
}
