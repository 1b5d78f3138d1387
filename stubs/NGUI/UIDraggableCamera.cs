// Stands for NGUI's UIDraggableCamera.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}
