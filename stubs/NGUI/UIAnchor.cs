// Stands for NGUI's UIAnchor.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
