// Stands for NGUI's NGUIMath.
using UnityEngine;

public static class NGUIMath
{
}
