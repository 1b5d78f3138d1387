// Stands for NGUI's UITable.
using UnityEngine;

public class UITable : UIWidgetContainer
{
}
