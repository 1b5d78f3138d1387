// Stands for HOTween (Holoville.HOTween): HOTween.To starts a tween of a target's properties over
// a duration. The tweens advance in the engine stand-in's frame loop, from the Update of a hidden
// driver object that Init (or the first To) creates. A new tween of a property takes over that
// property from an older tween of the same target.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static HOTweenDriver driver;

        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowEditorTweens)
        {
            EnsureDriver(permanentInstance);
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            EnsureDriver(true);
            Tweener tweener = new Tweener(target, duration, parms);
            foreach (string name in tweener.PropNames())
            {
                tweens.RemoveAll(t => t.Targets(target, name));
            }
            tweens.Add(tweener);
            return tweener;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tweener in tweens.ToArray())
            {
                if (!tweener.Update(deltaTime))
                {
                    tweens.Remove(tweener);
                }
            }
        }

        private static void EnsureDriver(bool permanent)
        {
            if (driver != null)
            {
                return;
            }
            tweens.Clear();
            GameObject go = new GameObject("HOTween");
            go.hideFlags = HideFlags.HideInHierarchy;
            driver = go.AddComponent<HOTweenDriver>();
            if (permanent)
            {
                Object.DontDestroyOnLoad(go);
            }
        }
    }
}
