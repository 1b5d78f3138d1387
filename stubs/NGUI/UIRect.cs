// Stands for NGUI's UIRect.
using UnityEngine;

public class UIRect : MonoBehaviour
{
}
