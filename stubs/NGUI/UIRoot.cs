// Stands for NGUI's UIRoot.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
