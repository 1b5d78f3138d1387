// Stands for HOTween's TweenParms (Holoville.HOTween): the settings of one tween, built by
// chained calls; Prop names a public property or field of the target and the value it moves to.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();

        public TweenParms Prop(string propName, object endVal)
        {
            props.Add(new KeyValuePair<string, object>(propName, endVal));
            return this;
        }
    }
}
