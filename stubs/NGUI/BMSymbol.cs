// Stands for NGUI's BMSymbol.
using UnityEngine;

public class BMSymbol
{
}
