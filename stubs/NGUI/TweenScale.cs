// Stands for NGUI's TweenScale.
using UnityEngine;

public class TweenScale : UITweener
{
}
