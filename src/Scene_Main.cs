/*
 * Runs the main play scene: it sets up the run, ends it on goal or timeout, and handles pause,
 * resume and the scene changes after a result. Awake takes the saved game mode and initializes the
 * section controller. Start then reads the area from it to set the time limit and music, and
 * applies the selected sword's settings. Goal and timeout both lead to OnTimeOut, which acts only
 * while Playing: it pauses, builds a PlayResult, credits its points and shows the result window.
 * Pause and Resume swap the back key action between each other.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Scene_Main : SingletonMonoBehaviour<Scene_Main> {
	/// <summary>
	/// チャレンジ状態
	/// </summary>
	public enum ChallengeState {
		Playing, // プレイ中
		Pause,   // ポーズ中
		Result,  // リザルト中
		AdMovie  // ムービー再生中
	}
	
	/// <summary>
	/// GameMode
	/// </summary>
	public enum GameMode {
		Challenge,
		Endless,
		Title,
		None,
	}
	
	/// <summary>
	/// プレイヤー
	/// </summary>
	[SerializeField]
	PlayerController m_player = null;
	public PlayerController player {
		get {
			return m_player;
		}
	}

	/// <summary>
	/// 区間管理
	/// </summary>
	[SerializeField]
	SectionController m_SectionController = null;
	public SectionController sectionController {
		get {
			return m_SectionController;
		}
	}

	/// <summary>
	/// リザルト
	/// </summary>
	[SerializeField]
	ResultController m_ResultController = null;
	ResultController resultController {
		get {
			return m_ResultController;
		}
	}
	
	/// <summary>
	/// ポーズ
	/// </summary>
	[SerializeField]
	PauseWindow m_PauseWindow = null;
	public PauseWindow pauseWindow {
		get {
			return m_PauseWindow;
		}
	}

	[SerializeField]
	GameObject m_SlashEffect = null;

	[SerializeField]
	private ObjectSlicer ObjSlicer = null;

	[SerializeField]
	DeathblowController m_Death = null;

	[SerializeField]
	CutRange m_CutRange = null;

	[SerializeField]
	SliceEffect m_SliceEffect = null;

	[SerializeField]
	private Button RankingButton = null;

	/// <summary>
	/// チャレンジ状態プロパティ
	/// </summary>
	public ChallengeState challengeState {
		get;
		private set;
	}

	/// <summary>
	/// 最後にチェックポイントを上えらのクラス変数
	/// </summary>
	private int m_LastCheckPoint;
	public int lastCheckPoint {
		get {
			return m_LastCheckPoint;
		}
		private set {
			m_LastCheckPoint = value;
		}
	}

	/// <summary>
	/// Checkpoints are spaced this far apart along z. CalcCheckPoint at z 1250 in area 2 gives 2 +
	/// 200 = 202, and PlayerInit with section 3 places the player at z 1520.
	/// </summary>
	private float CheckPointDistance = 500;

	[SerializeField]
	GameObject[] SlashEffect = new GameObject[4];

	/// <summary>
	/// Time limits indexed by the current area, covering areas 0 to 6. Start adds 20 seconds in the
	/// tutorial, giving 60 for area 1.
	/// </summary>
	int[] AreaTime = new int[]{ 70, 40, 50, 50, 50, 50, 50 };

	/// <summary>
	/// SlashTime and DeathMaxpoint are indexed by the selected sword, so sword numbers must stay
	/// within 0 to 4 for these two and within the SlashEffect array.
	/// </summary>
	int[] SlashTime = new int[]{ 6, 6, 8, 11, 12 };

	int[] DeathMaxpoint = new int[]{ 80, 70, 60, 60, 50 };

	/// <summary>
	/// Lets CastleFire run only once per scene instance.
	/// </summary>
	bool Onece = true; 
	/// <summary>
	/// 前のマップからチェックポイントをひきつぐ
	/// </summary>
	private int CalcCheckPoint(float pos) {
		return Mathf.FloorToInt(pos / CheckPointDistance) + 100 * m_SectionController.GetNowArea;
	}

	private void PlayerInit(float _section) {
		player.SetPositionZ(_section * CheckPointDistance + 20);
	}

	/// <summary>
	/// ゲームモードプロパティ
	/// </summary>
	public GameMode gameMode {
		get;
		set;
	}
	
	/// <summary>
	/// 広告見たか
	/// </summary>
	public bool watchedAdMoview {
		get;
		private set;
	}
	
	/////////////////////////////////////////////////////
	
	void Awake() {
		// The ranking button stays disabled until CallbackSendRank reports a successful send.
		RankingButton.interactable = false;
		Pauser.Reset();
		// The saved game mode is read before the section controller is initialized with it.
		if (SaveLoad.GetTempData().gameMode != GameMode.None) {
			gameMode = SaveLoad.GetTempData().gameMode;
		}
		// Initialization happens in Awake so GetNowArea is ready when Start reads it.
		sectionController.Initialize(player.transform, gameMode);
		sectionController.AddOnPlayerGoalCallBack(OnPlayerGoal);
	}

	/// <summary>
	/// Start
	/// </summary>
	void Start() {
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);

		// While playing, the back key pauses the game; Pause and Resume swap this action back and
		// forth.
		SingletonMonoBehaviour<BackKey>.Instance.SetBackKeyAction(Pause);

		int time = AreaTime[sectionController.GetNowArea];

		time += (sectionController.TutorialFlag) ? 20 : 0;

		SingletonMonoBehaviour<TimeManager>.Instance.SetTime(time);
		SingletonMonoBehaviour<TimeManager>.Instance.AddOnFinishEvent(OnPlayerTimeOut);
		
		// Pause and OnTimeOut act only in the Playing state, so it must be set here.
		challengeState = ChallengeState.Playing;

		int no = SaveLoad.data.playerData.selectedSword;

		m_SliceEffect.SliceEffectobj = SlashEffect[no];

		ObjSlicer.MaxSlashTime = SlashTime[no];

		m_Death.MaxPoint = DeathMaxpoint [no];

		m_CutRange.SelectSwordNo = no;

		// The Init calls come after the sword assignments above, so each component starts with the
		// chosen sword's values.
		m_CutRange.Init ();

		m_Death.Init ();

		ObjSlicer.Init ();

		m_SliceEffect.Set ();

		if (sectionController.GetNowArea == 6) SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("TitleBGM_1");
		else SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("MainBGM_1");

	}
	
	/// <summary>
	/// プレイヤーゴール時のコールバック
	/// </summary>
	void OnPlayerGoal() {
		OnTimeOut(PlayResult.ResultType.Goal);
	}

	/// <summary>
	/// プレイヤータイムアウト時のコールバック
	/// </summary>
	void OnPlayerTimeOut() {
		OnTimeOut(PlayResult.ResultType.TimeOut);
	}
	
	/// <summary>
	/// タイムアウト
	/// </summary>
	void OnTimeOut(PlayResult.ResultType type = PlayResult.ResultType.TimeOut) {
		// Goal and timeout share this path. Once a result is being shown, a second trigger returns
		// here and no second result is built.
		if (challengeState != ChallengeState.Playing) {
			return;
		}
		
		Pauser.Pause();
		
		challengeState = ChallengeState.Result;
		PlayResult result = GetPlayResult(type);
		
		// Points are added to the saved player data each time a run ends.
		SaveLoad.GetPlayerData().AddPoint(result.point);
		
		resultController.Show(result);

		m_SlashEffect.SetActive(false);

	}
	
	public void CastleFire() {
		if (!Onece) return;

		GetComponent<CastleEffect> ().CastleFire ();

		Onece = false;
	}

	public void Dark() {
		GetComponent<CastleEffect> ().CastleDark ();
	}
	/// <summary>
	/// プレイ結果を計算する
	/// </summary>
	PlayResult GetPlayResult(PlayResult.ResultType _type) {
		int score = ScoreManager.Instance.score;
		int AreaNum = sectionController.GetNowArea;
		bool newRecord = false;

		// An endless run is judged against the endless best alone: no area best, no area ranking.
		if (gameMode == GameMode.Endless) {
			// Only a strictly higher score counts as a new record; a tie leaves both the saved
			// best and the flag unchanged.
			if (SaveLoad.data.playerData.EndlessBestScore < score) {
				newRecord = true;
				SaveLoad.data.playerData.EndlessBestScore = score;
				SaveLoad.Save ();
			}
			return new PlayResult(score, watchedAdMoview, newRecord, player.transform.position.z, _type);
		}

		// The area best, the time it was set and the sword used are stored together and saved only
		// when beaten. The rank request that follows sends the stored area best, so with a best of
		// 5000 and a run of 4000 it sends 5000.
		if (SaveLoad.data.playerData.MaxScore [AreaNum] < score) {
			newRecord = true;
			SaveLoad.data.playerData.MaxScore [AreaNum] = score;
			SaveLoad.data.playerData.DateTimeArea [AreaNum] = System.DateTime.Now;
			SaveLoad.data.playerData.USE_SWORD [AreaNum] = SaveLoad.data.playerData.selectedSword;
			SaveLoad.Save ();
		}

		// NIFTY
		SingletonCustom<NiftyNetwork>.Instance.CallSendRank (AreaNum, SaveLoad.data.playerData.PlayerName, SaveLoad.data.playerData.MaxScore [AreaNum], SaveLoad.data.playerData.selectedSword, CallbackSendRank);

		float playerDistance = player.transform.position.z;
		
		return new PlayResult(score, watchedAdMoview,newRecord, playerDistance, _type);
	}

	/// <summary>
	/// ポーズ（ポーズボタンから使用）
	/// </summary>
	public void Pause() {
		if (challengeState != ChallengeState.Playing) {
			return;
		}

		// ObjSlicer.ButtonDown is called before the state changes, both here and in Resume.
		ObjSlicer.ButtonDown ();
		
		challengeState = ChallengeState.Pause;
		
		Pauser.Pause();

		pauseWindow.Show();

		m_SlashEffect.SetActive(false);
		
		SingletonMonoBehaviour<BackKey>.Instance.SetBackKeyAction(Resume);
	}
	
	/// <summary>
	/// 再開（ポーズウォーから再開ボタンから使用）
	/// </summary>
	public void Resume() {
		if (challengeState != ChallengeState.Pause) {
			return;
		}

		ObjSlicer.ButtonDown ();
		
		challengeState = ChallengeState.Playing;
		
		Pauser.Resume();

		pauseWindow.CloseAd();
		pauseWindow.Close();

		m_SlashEffect.SetActive(true);
		
		SingletonMonoBehaviour<BackKey>.Instance.SetBackKeyAction(Pause);
	}
	
	/// <summary>
	/// タイトルへ（ポーズウォーから使用）
	/// </summary>
	public void LoadTitle() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");

		// Clears the pause flag directly, without calling Resume, before fading to the title
		// scene.
		Pauser.isPause = false;
		
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Scene_Title", 0.3f);

		pauseWindow.CloseAd();

		resultController.CloseAd();
	}
	
	/// <summary>
	/// Next Area
	/// </summary>
	public void NextArea() {
		Pauser.Resume();
		
		challengeState = ChallengeState.Pause;
		
		challengeState = ChallengeState.Playing;
		
		// The area number is raised before the current scene is reloaded.
		SaveLoad.data.playerData.SetAreaNum ++;
		
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(Application.loadedLevelName, 0.3f);

		resultController.CloseAd();
	}
	
	/// <summary>
	/// リスタート（やりなおすボタンから使用）
	/// </summary>
	public void Restart() {
		Pauser.Resume();
		
		// Continuing a run grants 10 extra seconds and marks the ad as watched, which later
		// results record through watchedAdMoview.
		SingletonMonoBehaviour<TimeManager>.Instance.AddTime(10.0f);
		
		watchedAdMoview = true;
		
		// Returning to Playing lets the next goal or timeout end the run again.
		challengeState = ChallengeState.Playing;
		
		resultController.Close ();

		m_SlashEffect.SetActive(true);
	}
	
	public void ResetScene() {
		ObjSlicer.ButtonDown ();
		
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(Application.loadedLevelName, 0.3f);

		resultController.CloseAd();
	}

	public void CallbackSendRank(NiftyNetwork.ReturnServer value){
		
		// trueかfalse
		if( value.success ) {
			// A failed send leaves the ranking button disabled.
			RankingButton.interactable = true;
		}
		
	}
}
