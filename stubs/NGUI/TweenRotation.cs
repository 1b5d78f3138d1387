// Stands for NGUI's TweenRotation.
using UnityEngine;

public class TweenRotation : UITweener
{
}
