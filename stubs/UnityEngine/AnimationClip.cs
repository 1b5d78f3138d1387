// Stand-in for the Unity engine: AnimationClip, a named animation of a given length with its events (no curves are played).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }

        public AnimationEvent[] events
        {
            get { return eventList.ToArray(); }
            set { eventList.Clear(); if (value != null) eventList.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
    }
}
