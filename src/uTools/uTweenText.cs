/*
 * Tweens a float between two numbers and writes it, rounded, into the UI Text on the same
 * GameObject.
 */
using System;
using UnityEngine;
using System.Linq;
using Text = UnityEngine.UI.Text;

namespace uTools
{
    [AddComponentMenu("uTools/Tween/Tween Text(uTools)")]
    public class uTweenText:uTween<float>
    {
        private Text mText;
        public int digits;
        public Text cacheText
        {
            get
            {
                if(mText == null)
                {
                    mText = GetComponent<Text>();
                }
                return mText;
            }
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            // Linear interpolation: from 0 to 100 with factor 0.25 gives 25, and with digits 1 a
            // value of 33.333 is shown as 33.3.
            value = from + factor * (to - from);
            cacheText.text = Math.Round(value, digits).ToString();
        }

        static public uTweenText Begin(Text label, float from, float to, float duration,float delay)
        {
            uTweenText comp = Begin<uTweenText>(label.gameObject, duration);
            comp.value = from;
            comp.from = from;
            comp.to = to;
            comp.delay = delay;

            // A duration of zero or less skips animating: the tween is sampled at its end factor
            // and disabled at once.
            if(duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
            return comp;
        }
    }
}
