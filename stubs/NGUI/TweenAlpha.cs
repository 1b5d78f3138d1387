// Stands for NGUI's TweenAlpha.
using UnityEngine;

public class TweenAlpha : UITweener
{
}
