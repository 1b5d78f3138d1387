using UnityEngine;

/// <summary>
/// Marks an actor as steered by touch gestures on a phone; the actor keeps a reference to it.
/// </summary>
public class GestureInputOnPhone : MonoBehaviour
{
}
