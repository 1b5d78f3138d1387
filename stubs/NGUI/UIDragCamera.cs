// Stands for NGUI's UIDragCamera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
}
