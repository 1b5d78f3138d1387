// Stands for NGUI's UIDragCamera: on a collider, hands drags on to a UIDraggableCamera. The game
// only switches its collider on and off.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
}
