// Stands for NGUI's BetterList<T>.
using UnityEngine;

public class BetterList<T>
{
}
