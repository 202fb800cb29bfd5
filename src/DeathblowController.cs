using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The deathblow gauge: each cut adds a point up to MaxPoint. When it is full the button
/// (OnClickDeathblow) cuts every checked-in target at once, plays the skill effect and empties
/// the gauge.
/// </summary>
public class DeathblowController : SingletonMonoBehaviour<DeathblowController> {

	[SerializeField]
	private Image m_Gauge = null;

	[SerializeField]
	private Button m_Button = null;

	[SerializeField]
	private SkillEffectMove m_SkillEffect = null;

	/// <summary>
	/// Seconds the skill effect stays before it goes back to where it started.
	/// </summary>
	[SerializeField]
	private float m_SkillTime = 1.5f;

	private Vector3 m_SkillStart;

	private int m_MaxPoint = 80;
	public int MaxPoint {
		get { return m_MaxPoint; }
		set { m_MaxPoint = value; }
	}

	private int m_Point;
	public int point {
		get { return m_Point; }
	}

	public bool isFull {
		get { return m_Point >= m_MaxPoint; }
	}

	public void Init() {
		if (m_SkillEffect != null) {
			m_SkillStart = m_SkillEffect.transform.localPosition;
		}
		m_Point = 0;
		UpdateView();
	}

	public void AddPoint(int _point) {
		m_Point = Mathf.Clamp(m_Point + _point, 0, m_MaxPoint);
		UpdateView();
	}

	public void OnClickDeathblow() {
		if (!isFull || Pauser.isPause) {
			return;
		}
		Transform view = Camera.main.transform;
		foreach (TSD4Target target in new List<TSD4Target>(TSD4Target.targets)) {
			CustomSliceable sliceable = target.GetComponent<CustomSliceable>();
			if (sliceable != null) {
				Vector3 center = target.GetCenterPosition();
				sliceable.Slice(center, Vector3.Cross(center - view.position, view.right + view.up).normalized);
			}
		}
		m_Point = 0;
		UpdateView();
		if (m_SkillEffect != null) {
			StopAllCoroutines();
			StartCoroutine(ShowSkill());
		}
	}

	IEnumerator ShowSkill() {
		m_SkillEffect.transform.localPosition = m_SkillStart;
		m_SkillEffect.Move();
		yield return new WaitForSeconds(m_SkillTime);
		m_SkillEffect.transform.localPosition = m_SkillStart;
	}

	void UpdateView() {
		if (m_Gauge != null) {
			m_Gauge.fillAmount = m_MaxPoint > 0 ? (float)m_Point / m_MaxPoint : 0f;
		}
		if (m_Button != null) {
			m_Button.interactable = isFull;
		}
	}
}
