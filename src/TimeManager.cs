using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The play's time: counts down while not paused and calls the finish event once each time it
/// reaches zero (time added afterwards arms it again).
/// </summary>
public class TimeManager : SingletonMonoBehaviour<TimeManager> {

	[SerializeField]
	private Text m_TimeText = null;

	private UnityEvent m_OnFinish = new UnityEvent();

	private bool m_Finished = true;

	private float m_Time;
	public float time {
		get {
			return m_Time;
		}
		private set {
			m_Time = Mathf.Max(0f, value);
			if (m_TimeText != null) {
				m_TimeText.text = Mathf.CeilToInt(m_Time).ToString();
			}
		}
	}

	void Awake() {
		time = 0f;
	}

	void Update() {
		if (Pauser.isPause || m_Finished) {
			return;
		}
		time -= Time.deltaTime;
		CheckFinish();
	}

	public void SetTime(float _time) {
		time = _time;
		m_Finished = time <= 0f;
	}

	public void AddTime(float _time) {
		time += _time;
		if (time > 0f) {
			m_Finished = false;
		}
	}

	public void SubTime(float _time) {
		time -= _time;
		CheckFinish();
	}

	public void AddOnFinishEvent(UnityAction _action) {
		m_OnFinish.AddListener(_action);
	}

	void CheckFinish() {
		if (m_Finished || time > 0f) {
			return;
		}
		m_Finished = true;
		m_OnFinish.Invoke();
	}
}
