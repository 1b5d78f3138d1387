// Stands for NGUI's UIPopupList.
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
}
