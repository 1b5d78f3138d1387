// Stands for NGUI's UIPanel.
using UnityEngine;

public class UIPanel : UIRect
{
}
