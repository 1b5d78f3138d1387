// Stands for NGUI's UIWidget.
using UnityEngine;

public class UIWidget : UIRect
{
}
