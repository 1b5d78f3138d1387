// Stands for HOTween's Tweener (Holoville.HOTween): one running tween. Each frame it moves every
// named property of its target from the value it had at the start to the end value (linear), and
// it is complete once its duration has passed. Float, int, Vector2/3/4, Color and Quaternion
// values are moved.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener
    {
        private class PropTween
        {
            public string name;
            public PropertyInfo property;
            public FieldInfo field;
            public object from;
            public object to;
        }

        private readonly List<PropTween> props = new List<PropTween>();
        private float elapsed;

        private readonly object target;
        private readonly float duration;
        private bool isComplete;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            Type type = target.GetType();
            foreach (KeyValuePair<string, object> prop in parms.props)
            {
                PropTween p = new PropTween();
                p.name = prop.Key;
                p.property = type.GetProperty(prop.Key, BindingFlags.Instance | BindingFlags.Public);
                if (p.property == null)
                {
                    p.field = type.GetField(prop.Key, BindingFlags.Instance | BindingFlags.Public);
                }
                if (p.property == null && p.field == null)
                {
                    Debug.LogWarning("HOTween: " + type.Name + " has no property " + prop.Key + "; it is not tweened");
                    continue;
                }
                p.from = p.property != null ? p.property.GetValue(target, null) : p.field.GetValue(target);
                Type valueType = p.property != null ? p.property.PropertyType : p.field.FieldType;
                p.to = prop.Value is IConvertible && valueType.IsPrimitive ? Convert.ChangeType(prop.Value, valueType) : prop.Value;
                props.Add(p);
            }
        }

        internal bool Targets(object other, string name)
        {
            if (!ReferenceEquals(other, target))
            {
                return false;
            }
            foreach (PropTween p in props)
            {
                if (p.name == name)
                {
                    return true;
                }
            }
            return false;
        }

        internal IEnumerable<string> PropNames()
        {
            foreach (PropTween p in props)
            {
                yield return p.name;
            }
        }

        /// <summary>
        /// Advances the tween; returns false once it is complete or its target is gone.
        /// </summary>
        internal bool Update(float deltaTime)
        {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            if (unityTarget is object && unityTarget == null)
            {
                isComplete = true;
                return false;
            }
            elapsed += deltaTime;
            // Progress here is linear with no easing. HOTween applies an ease curve to it, by
            // default EaseOutQuad.
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            foreach (PropTween p in props)
            {
                object value = Lerp(p.from, p.to, t);
                if (p.property != null)
                {
                    p.property.SetValue(target, value, null);
                }
                else
                {
                    p.field.SetValue(target, value);
                }
            }
            isComplete = t >= 1f;
            return !isComplete;
        }

        private static object Lerp(object from, object to, float t)
        {
            if (from is float)
            {
                return Mathf.Lerp((float)from, Convert.ToSingle(to), t);
            }
            if (from is int)
            {
                return (int)Math.Round(Mathf.Lerp((int)from, Convert.ToSingle(to), t));
            }
            if (from is Vector3)
            {
                return Vector3.Lerp((Vector3)from, (Vector3)to, t);
            }
            if (from is Vector2)
            {
                return Vector2.Lerp((Vector2)from, (Vector2)to, t);
            }
            if (from is Vector4)
            {
                return Vector4.Lerp((Vector4)from, (Vector4)to, t);
            }
            if (from is Color)
            {
                return Color.Lerp((Color)from, (Color)to, t);
            }
            if (from is Quaternion)
            {
                return Quaternion.Slerp((Quaternion)from, (Quaternion)to, t);
            }
            return t >= 1f ? to : from;
        }
    }
}
