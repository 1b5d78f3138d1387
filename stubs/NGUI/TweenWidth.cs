// Stands for NGUI's TweenWidth.
using UnityEngine;

public class TweenWidth : UITweener
{
}
