// Stand-in for the uTools tween library's core (uTweener, uTween<T>, EaseType): tweens that run over time in Update.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
	public enum EaseType
	{
		linear,
		easeInOutQuint,
		easeInOutBounce
	}

	public abstract class uTweener : MonoBehaviour
	{
		public float delay;
		public float duration = 1f;
		public LoopStyle style = LoopStyle.Once;
		public EaseType method = EaseType.linear;
		// Runs on real time (unaffected by Time.timeScale) when set.
		public bool ignoreTimeScale = true;
		// Called when a Once tween reaches its end, forward or reverse.
		public UnityEvent onFinished = new UnityEvent();

		float m_Factor;
		int m_Direction = 1;
		float m_DelayLeft;
		bool m_Started;

		public void AddOnFinished(UnityAction action)
		{
			onFinished.AddListener(action);
		}

		public void PlayForward() { Play(1); }
		public void PlayReverse() { Play(-1); }

		void Play(int direction)
		{
			m_Direction = direction;
			enabled = true;
		}

		// Back to the start of the current direction (delay included), sampled there.
		public void ResetToBeginning()
		{
			m_Started = false;
			m_Factor = m_Direction < 0 ? 1f : 0f;
			Sample(m_Factor, false);
		}

		void Update()
		{
			if (!m_Started)
			{
				m_Started = true;
				m_DelayLeft = delay;
			}
			float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			if (m_DelayLeft > 0f)
			{
				m_DelayLeft -= dt;
				if (m_DelayLeft > 0f) return;
				dt = -m_DelayLeft;
			}
			m_Factor += m_Direction * (duration > 0f ? dt / duration : 1f);
			if (style == LoopStyle.Loop)
			{
				m_Factor = m_Factor - Mathf.Floor(m_Factor);
			}
			else if (style == LoopStyle.PingPong && (m_Factor > 1f || m_Factor < 0f))
			{
				m_Factor = m_Factor > 1f ? 2f - m_Factor : -m_Factor;
				m_Direction = -m_Direction;
			}
			if (style == LoopStyle.Once && (m_Factor >= 1f || m_Factor <= 0f))
			{
				m_Factor = Mathf.Clamp01(m_Factor);
				Sample(m_Factor, true);
				enabled = false;
				m_Started = false;
				onFinished.Invoke();
			}
			else
			{
				Sample(m_Factor, false);
			}
		}

		// Shows the tween at a factor (0..1) through its ease.
		public void Sample(float factor, bool isFinished)
		{
			OnUpdate(Ease(method, Mathf.Clamp01(factor)), isFinished);
		}

		protected abstract void OnUpdate(float factor, bool isFinished);

		static float Ease(EaseType type, float t)
		{
			switch (type)
			{
				case EaseType.easeInOutQuint:
					return t < 0.5f ? 16f * t * t * t * t * t : 1f + 16f * (float)Math.Pow(t - 1f, 5);
				case EaseType.easeInOutBounce:
					return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) * 0.5f : BounceOut(2f * t - 1f) * 0.5f + 0.5f;
			}
			return t;
		}

		static float BounceOut(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}

		// The tween T on the object (added when missing), set to run forward from its start over duration.
		public static T Begin<T>(GameObject go, float duration) where T : uTweener
		{
			T comp = go.GetComponent<T>();
			if (comp == null) comp = go.AddComponent<T>();
			comp.duration = duration;
			comp.m_Direction = 1;
			comp.m_Factor = 0f;
			comp.m_Started = false;
			comp.enabled = true;
			return comp;
		}
	}

	public abstract class uTween<T> : uTweener
	{
		public T from;
		public T to;
		public virtual T value { get; set; }

		// Sets a begun tween's from, to and delay; with no duration the end is shown at once and the tween stops.
		protected static C Setup<C>(C comp, T from, T to, float delay) where C : uTween<T>
		{
			comp.from = from;
			comp.to = to;
			comp.delay = delay;
			if (comp.duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}
