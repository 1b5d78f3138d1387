// Stand-in for the Unity engine: AnimatorOverrideController, a controller that plays other clips under the names of its base controller's clips.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get
            {
                AnimationClip clip;
                if (clips.TryGetValue(name, out clip)) return clip;
                return runtimeAnimatorController != null ? runtimeAnimatorController.ClipOf(name) : null;
            }
            set { clips[name] = value; }
        }

        internal override AnimationClip ClipOf(string stateName) { return this[stateName]; }
    }
}
