using UnityEngine;

/// <summary>
/// The experience bar along the bottom of the player panel.
/// </summary>
public class Widget_ExpBar : MonoBehaviour
{
}
