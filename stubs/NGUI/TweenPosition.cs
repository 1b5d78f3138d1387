// Stands for NGUI's TweenPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
}
