// Stands for NGUI's UIAtlas.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
