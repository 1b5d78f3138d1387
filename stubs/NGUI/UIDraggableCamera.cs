// Stands for NGUI's UIDraggableCamera: a camera whose view is dragged by touch. The game only
// hands it on; no drag is simulated here.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}
