// Stand-in for the uTools tweens uTweenPosition, uTweenRotation and uTweenAlpha.
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
	// Moves a RectTransform's anchoredPosition (3D), or else the localPosition.
	public class uTweenPosition : uTween<Vector3>
	{
		public override Vector3 value
		{
			get { var rt = transform as RectTransform; return rt != null ? rt.anchoredPosition3D : transform.localPosition; }
			set { var rt = transform as RectTransform; if (rt != null) rt.anchoredPosition3D = value; else transform.localPosition = value; }
		}

		protected override void OnUpdate(float factor, bool isFinished)
		{
			value = from + (to - from) * factor;
		}

		public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0f)
		{
			return Setup(Begin<uTweenPosition>(go, duration), from, to, delay);
		}
	}

	// Turns the localEulerAngles.
	public class uTweenRotation : uTween<Vector3>
	{
		public override Vector3 value
		{
			get { return transform.localEulerAngles; }
			set { transform.localEulerAngles = value; }
		}

		protected override void OnUpdate(float factor, bool isFinished)
		{
			value = from + (to - from) * factor;
		}

		public static uTweenRotation Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay)
		{
			return Setup(Begin<uTweenRotation>(go, duration), from, to, delay);
		}
	}

	// Fades the alpha of the object's Graphics (and its children's when includeChildren).
	public class uTweenAlpha : uTween<float>
	{
		public bool includeChildren;

		protected override void OnUpdate(float factor, bool isFinished)
		{
			float alpha = value = from + (to - from) * factor;
			Graphic[] graphics = includeChildren ? GetComponentsInChildren<Graphic>(true) : GetComponents<Graphic>();
			foreach (Graphic graphic in graphics)
			{
				Color color = graphic.color;
				color.a = alpha;
				graphic.color = color;
			}
		}

		public static uTweenAlpha Begin(GameObject go, float from, float to, float duration, float delay)
		{
			uTweenAlpha comp = Begin<uTweenAlpha>(go, duration);
			comp.value = from;
			return Setup(comp, from, to, delay);
		}
	}
}
