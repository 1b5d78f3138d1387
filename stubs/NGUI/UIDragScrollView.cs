// Stands for NGUI's UIDragScrollView.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
