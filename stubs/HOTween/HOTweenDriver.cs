// Part of the HOTween stand-in (Holoville.HOTween): the hidden component whose Update advances
// every running tween by the frame's time.
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTweenDriver : MonoBehaviour
    {
        private void Update()
        {
            HOTween.Update(Time.deltaTime);
        }
    }
}
