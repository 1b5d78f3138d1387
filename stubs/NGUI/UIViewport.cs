// Stands for NGUI's UIViewport.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
}
