using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds the play's section from its prefab: the chosen area in Challenge (whose end is the goal),
/// sections one after another ended by a CheckPoint in Endless, the title map in the title.
/// </summary>
public class SectionController : MonoBehaviour {

	// One section prefab per area, 0..6.
	[SerializeField]
	private GameObject[] m_AreaSections = new GameObject[7];

	[SerializeField]
	private GameObject m_TitleSection = null;

	[SerializeField]
	private GameObject m_CheckPointPrefab = null;

	// The areas Endless goes through, in turn.
	[SerializeField]
	private int[] m_EndlessAreas = new int[] { 0, 1, 2, 3, 4, 5 };

	// Distance from the section's start to its end (goal or checkpoint).
	[SerializeField]
	private float m_SectionLength = 240f;

	private Transform m_Player;
	private Scene_Main.GameMode m_Mode;
	private GameObject m_Current;
	private int m_EndlessCount;
	private bool m_Goaled;
	private UnityEvent m_OnGoal = new UnityEvent();

	private int m_NowArea;
	public int GetNowArea {
		get {
			return m_NowArea;
		}
	}

	public bool TutorialFlag {
		get {
			return m_Mode == Scene_Main.GameMode.Challenge && m_NowArea == 0 && SaveLoad.data.playerData.TutorialFlag;
		}
	}

	public void Initialize(Transform _player, Scene_Main.GameMode _mode) {
		m_Player = _player;
		m_Mode = (_mode == Scene_Main.GameMode.None) ? Scene_Main.GameMode.Challenge : _mode;
		switch (m_Mode) {
		case Scene_Main.GameMode.Title:
			m_NowArea = 0;
			Build(m_TitleSection);
			break;
		case Scene_Main.GameMode.Endless:
			m_EndlessCount = 0;
			BuildEndless();
			break;
		default:
			m_NowArea = Mathf.Clamp(SaveLoad.data.playerData.SetAreaNum, 0, m_AreaSections.Length - 1);
			Build(m_AreaSections[m_NowArea]);
			break;
		}
	}

	public void AddOnPlayerGoalCallBack(UnityAction _action) {
		m_OnGoal.AddListener(_action);
	}

	/// <summary>
	/// The next Endless section replaces the current one.
	/// </summary>
	public void NextSection() {
		m_EndlessCount++;
		BuildEndless();
	}

	void BuildEndless() {
		m_NowArea = m_EndlessAreas[m_EndlessCount % m_EndlessAreas.Length];
		Build(m_AreaSections[m_NowArea]);
		// The checkpoint belongs to the section, so it goes with it.
		GameObject check = (GameObject)Instantiate(m_CheckPointPrefab, new Vector3(0f, 0f, m_SectionLength), Quaternion.identity);
		check.transform.SetParent(m_Current.transform);
	}

	void Build(GameObject _prefab) {
		if (m_Current != null) {
			Destroy(m_Current);
		}
		m_Current = (GameObject)Instantiate(_prefab, Vector3.zero, Quaternion.identity);
	}

	void Update() {
		if (m_Mode != Scene_Main.GameMode.Challenge || m_Goaled || m_Player == null || m_Player.position.z < m_SectionLength) {
			return;
		}
		m_Goaled = true;
		SaveLoad.PlayerData data = SaveLoad.data.playerData;
		if (data.lastCheckPoint < m_NowArea + 1) {
			data.SetLastCheckPoint(m_NowArea + 1);
		}
		data.SetAreaIgnoreCount(m_NowArea, SingletonMonoBehaviour<ComboManager>.Instance.ignoreCount);
		data.TutorialFlag = false;
		SaveLoad.Save();
		m_OnGoal.Invoke();
	}
}
