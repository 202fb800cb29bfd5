using UnityEngine;
using UnityEngine.UI;

public class ResultCountUp : MonoBehaviour
{
	private Text m_Text;
	private Text text {
		get
		{
			if(m_Text == null)
			{
				m_Text = GetComponent<Text>();
			}
			return m_Text;
		}
	}
	
	private int count;
	private float delay;
	private float duration = 1.0f;
	void Update()
	{
		float now = Time.time;
		if(!m_Started)
		{
			m_Started = true;
			// The start time is taken on the first Update after SetCount, so the delay counts from
			// then.
			m_StartTime = now + delay;
		}
		if(now < m_StartTime) return;
		
		m_Factor = duration > 0f ? (now - m_StartTime)/duration : float.PositiveInfinity;
		
		// Lerp clamps the factor, so the shown value stops at count even when the factor is past
		// 1.
		float value = Mathf.Lerp(0, count, m_Factor);
		int point = Mathf.CeilToInt(value);
		
		text.text = point.ToString();

		// Disables only after the factor exceeds 1, so the final frame has already shown the full
		// count.
		if(m_Factor > 1.0f)
		{
			enabled = false;
		}
	}

	private bool m_Started;
	private float m_StartTime;
	private float m_Factor;

	public void SetCount(int _count, float _duration = 1.0f, float _delay = 0.0f)
	{
		// With no duration and no delay the final value is written at once; the Update call below
		// then also writes it, because a zero duration counts as finished.
		if (_duration == 0.0f && _delay == 0.0f) {
			text.text = _count.ToString ();
		}

		count = _count;
		duration = _duration;
		delay = _delay;
		m_Started = false;
		enabled = true;
		Update();
	}
}
