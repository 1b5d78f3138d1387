// Stands for NGUI's UIScrollView.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
