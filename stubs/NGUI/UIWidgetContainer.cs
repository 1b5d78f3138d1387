// Stands for NGUI's UIWidgetContainer.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
