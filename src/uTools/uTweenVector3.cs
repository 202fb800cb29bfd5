/*
 * Tweens a Vector3 between two points and only stores the result in value, without driving any
 * component itself.
 */
using UnityEngine;
using System.Linq;

namespace uTools
{
    public class uTweenVector3:uTween<Vector3>
    {
        protected override void OnUpdate(float factor, bool isFinished)
        {
            // Component-wise interpolation: from (0,0,0) to (10,0,0) at factor 0.5 gives (5,0,0).
            value = from + factor * (to - from);
        }

        static public uTweenVector3 Begin(GameObject go,Vector3 from, Vector3 to, float duration,float delay)
        {
            uTweenVector3 comp = Begin<uTweenVector3>(go, duration);
            comp.value = from;
            comp.from = from;
            comp.to = to;
            comp.delay = delay;

            if(duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
            return comp;
        }
    }
}
