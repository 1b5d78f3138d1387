// Stands for NGUI's UISpriteData.
using UnityEngine;

public class UISpriteData
{
}
