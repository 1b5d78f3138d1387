// Stands for NGUI's UILabel.
using UnityEngine;

public class UILabel : UIWidget
{
}
