// Stands for NGUI's NGUIText.
using UnityEngine;

public static class NGUIText
{
}
