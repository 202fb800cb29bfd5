using UnityEngine;
using DranoRia.MuffinSlicer;

/// <summary>
/// What a cut object gives: score (times the combo factor), time, combo and deathblow points.
/// The CustomSliceable on the same object calls BeforeSlice / AfterSlice around each cut.
/// </summary>
public class SliceableObject : ObjectBase {

	public enum CalcType {
		Add, // cutting gives score and time
		Sub  // cutting takes score away and breaks the combo
	}

	/// <summary>
	/// Seconds a cut piece lives before it is destroyed.
	/// </summary>
	[SerializeField]
	private float m_DestroyDelay = 3f;

	private int m_LastScore;

	public virtual int score {
		get { return 10; }
	}

	public virtual float time {
		get { return 1f; }
	}

	protected virtual CalcType calcType {
		get { return CalcType.Add; }
	}

	public bool sliceable {
		get { return calcType == CalcType.Add; }
	}

	public void BeforeSlice(int _sliceCount, Vector3[] _points) {
		OnBeforeSlice(_sliceCount, _points);
	}

	public void AfterSlice(Vector3 _pos) {
		OnAfterSlice(_pos);
	}

	protected virtual void OnBeforeSlice(int _sliceCount, Vector3[] _points) {
		ComboManager combo = SingletonMonoBehaviour<ComboManager>.Instance;
		m_LastScore = Mathf.RoundToInt(score * Mathf.Pow(ComboScoreCoefficient, combo.combo));

		if (calcType == CalcType.Add) {
			ScoreManager.Instance.AddScore(m_LastScore);
			SingletonMonoBehaviour<TimeManager>.Instance.AddTime(time);
			combo.AddCombo();
			SingletonMonoBehaviour<DeathblowController>.Instance.AddPoint(1);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Cut");
		} else {
			ScoreManager.Instance.SubScore(m_LastScore);
			combo.ResetCombo();
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("BombCut", 1f, false);
		}

		GetCenter(_points.Average());
	}

	protected virtual void OnAfterSlice(Vector3 _pos) {
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null) {
			body.useGravity = true;
			body.WakeUp();
		}
		Destroy(gameObject, m_DestroyDelay);
	}

	protected virtual void GetCenter(Vector3 _centerpos) {
		SingletonMonoBehaviour<ScorePopupManager>.Instance.ShowScorePopup(_centerpos, m_LastScore);
	}
}
