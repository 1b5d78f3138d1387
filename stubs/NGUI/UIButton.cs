// Stands for NGUI's UIButton.
using UnityEngine;

public class UIButton : UIWidgetContainer
{
}
