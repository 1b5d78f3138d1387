// Stands for NGUI's UIWidgetContainer: the base of the UI controls that are laid out or clicked
// (grids, tables, toggles, buttons, bars).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
