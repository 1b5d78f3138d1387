// Stands for NGUI's NGUITools.
using UnityEngine;

public static class NGUITools
{
}
