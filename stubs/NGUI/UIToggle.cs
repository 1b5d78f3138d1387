// Stands for NGUI's UIToggle.
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
}
