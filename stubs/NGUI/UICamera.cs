// Stands for NGUI's UICamera.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
