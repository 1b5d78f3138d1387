// Stands for NGUI's UITweener.
using UnityEngine;

public class UITweener : MonoBehaviour
{
}
