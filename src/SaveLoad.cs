/*
 * Holds one shared save object, which Load creates on the first access to data. It pairs a
 * persistent PlayerData with a TempData that is rebuilt for every new SaveLoad. Save turns only
 * the PlayerData into JSON with LitJson and writes it under a single key through
 * PreviewLabs.PlayerPrefs, and Load reads that key back. Reset replaces everything with defaults
 * and saves them at once. PlayerData keeps points, owned swords, scores, per-area counts and
 * settings, and several of these have private setters and change only through its methods.
 */
using System;
using UnityEngine;


/// <summary>
/// セーブデータ管理クラス。
/// セーブ、ロード、リセット処理が行われる。
/// </summary>
public class SaveLoad{

	// プレイヤーのセーブデータ(ゲーム終了後も保存される)
	private PlayerData m_PlayerData;
	public PlayerData playerData{
		get{ return m_PlayerData; }
		set{ m_PlayerData = value; }
	}

	// ゲーム終了後に消してよいデータ (ゲーム終了後リセットされる)
	private TempData m_TempData;
	public TempData tempData{
		get{ return m_TempData; }
		set{ m_TempData = value;}
	}

	// 取り扱うデータの指定
	private static SaveLoad m_Data;
	public static SaveLoad data {
		get {
			// Load assigns m_Data through the setter before it reads data again, so this lazy path
			// does not recurse.
			if( m_Data == null )
			{
				Load();
			}

			return m_Data;
		}
		private set{ m_Data = value; }
	}


	// Prefに登録されるキー
	private static readonly string EncKey = "EncKey";



	/// <summary>
	/// コンストラクタ。
	/// </summary>
	private SaveLoad(){
		playerData = new PlayerData();
		tempData = new TempData();
	}



    // ----------------------------------------

    /// <summary>
    /// プレイヤーデータの取得。
    /// </summary>
    /// <returns>The player data.</returns>
    public static PlayerData GetPlayerData()
	{
        return data.playerData;
	}

    // ----------------------------------------

    /// <summary>
    /// 一時データを取得。
    /// </summary>
    /// <returns>The temp data.</returns>
    public static TempData GetTempData()
	{
		return data.tempData;
	}



    public static bool GetSwordPurchaseState(int _id)
    {
		// ID範囲チェック
		if (_id < 0 || _id > GetPlayerData().haveSwords.Length - 1)
        {
			throw new Exception("This ID is invalid!!");
		}

		// A sword counts as owned when its count is above zero, so fresh data owns only sword 0.
		return GetPlayerData().haveSwords[_id] > 0;
    }

    /// <summary>
    /// 保存する。
    /// </summary>
    public static void Save()
	{
		// TempData is not written, so it starts from its defaults after every Load.
		string _jsonText = LitJson.JsonMapper.ToJson( data.playerData );
		PreviewLabs.PlayerPrefs.SetString (EncKey, _jsonText);
		// Flush writes the stored prefs out after the new string has been set.
		PreviewLabs.PlayerPrefs.Flush ();
	}


	/// <summary>
	/// 読み込む。
	/// </summary>
	public static void Load()
	{
        string _jsonText = PreviewLabs.PlayerPrefs.GetString (EncKey, null);

		// セーブデータ作成
		data = new SaveLoad();
		// The deserialized object replaces the default PlayerData that the constructor just built;
		// on a first launch nothing is saved and the defaults stay.
		if( _jsonText != null ) data.playerData = LitJson.JsonMapper.ToObject<PlayerData>( _jsonText );
	}

	// ----------------------------------------

	/// <summary>
	/// セーブデータのリセットを行う。
	/// </summary>
	public static void Reset()
	{
        // Discards both PlayerData and TempData in favor of fresh defaults, then persists the
        // default PlayerData over the previous save.
        data = new SaveLoad();
		Save ();
	}






	#region PlayerData
	[Serializable]
	public class PlayerData{


		// チェックポイントデータ
		private int m_LastCheckPoint;
		public int lastCheckPoint
        {
			get{ return m_LastCheckPoint; }
			private set{ m_LastCheckPoint = value; }
		}

        // 挑戦モードスコア

        // 無限モードスコア
        private int m_ChallengeBestScore;
        private int m_EndlessBestScore;


        // 所持ポイント
        private int m_HavePoints;
		public int havePoints{
			get{ return m_HavePoints; }
			private set{
				// Points are clamped to 0..9999999, so SubPoint cannot push the total below zero
				// and AddPoint saturates; for example 9999990 + 20 stays 9999999.
				value = Mathf.Clamp( value, 0, 9999999 );
				m_HavePoints = value;
			}
		}

		// 所持剣リスト
        private int[] m_HaveSwords;
        public int[] haveSwords
        {
            get { return m_HaveSwords; }
			private set{ m_HaveSwords = value; }
		}


        // 選択状態の剣
        private int m_SelectedSword;

		// 効果音のON/OFF
        private bool m_SoundToggle;
        public bool soundToggle
        {
            get { return m_SoundToggle; }
            set { m_SoundToggle = value; }
        }

		// Language setting
		private int m_Language;
		public int language
		{
			get { return m_Language; }
			set { m_Language = value; }
		}

		//endlessmaxscore
		private int[] m_maxScore;
		public int[] MaxScore
		{
			get { return m_maxScore; }
			private set { m_maxScore = value; }
		}

		//ignorewinnercount
		private int[] m_ignorecount;
		public int[] Ignorecount
		{
			get { return m_ignorecount; }
			private set { m_ignorecount = value; }
		}


		// versionCode
		private int m_versionCode;
		public int versionCode
		{
			get { return m_versionCode; }
			set { m_versionCode = value; }
		}

		//challengeMode HighScore
		public int ChallengeBestScore
		{
			get { return m_ChallengeBestScore; }
			private set { m_ChallengeBestScore = value; }
		}

		//endlessMode HighScore
		public int EndlessBestScore
		{
			get { return m_EndlessBestScore; }
			set { m_EndlessBestScore = value; }
		}

		private string m_playername;
		public string PlayerName
		{
			get { return m_playername; }
			set { m_playername = value; }
		}

		private DateTime[] m_datetime;
		public DateTime[] DateTimeArea
		{
			get { return m_datetime; }
			private set { m_datetime = value; }
		}
		private int[] m_UseSword;
		public int[] USE_SWORD
		{
			get { return m_UseSword; }
			set { m_UseSword = value; }
		}
		private bool m_tutorialflag;
		public bool TutorialFlag
		{
			get { return m_tutorialflag; }
			set { m_tutorialflag = value; }
		}

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public PlayerData(){
			lastCheckPoint = 0;
			havePoints = 0;
            // Five sword slots, with slot 0 set to 1 so that a new player starts owning the first
            // sword.
            haveSwords = new int[ 5 ];
            haveSwords[0] = 1;
            selectedSword = 0;
            soundToggle = true;
			language = 0;
			versionCode = 0;
			MaxScore = new int[7];
			// Seven per-area counts start at 1000, and SetAreaIgnoreCount can only lower them.
			Ignorecount = new int[] { 1000, 1000, 1000, 1000, 1000,1000,1000 };
			PlayerName = string.Empty;
			m_datetime = new DateTime[7];
			m_UseSword = new int[7];
			m_tutorialflag = true;
		}
        public int selectedSword
        {
            get { return m_SelectedSword; }
            set { m_SelectedSword = value; }
        }

		// 選んだステージ
		private int m_selectArea;
		public int SetAreaNum
		{
			get { return m_selectArea; }
			set { m_selectArea = value; }
		}

		// ----------------------------------------

		// Ptを加算する。
		public void AddPoint(int _point)
		{
			havePoints = CalcPoint(_point);
		}

        // Ptを減算する。
        public void SubPoint(int _point)
        {
			havePoints = CalcPoint( -_point );
        }

		/// <summary>
		/// Only computes the sum; the clamp happens when AddPoint or SubPoint assigns it to
		/// havePoints.
		/// </summary>
		internal int CalcPoint( int _point )
		{
			int _newPt = havePoints;
			_newPt += _point;
			return _newPt;
		}

		// ----------------------------------------

		/// <summary>
		/// 攻撃モードのベストスコア更新を行います。
		/// </summary>
		public bool ChallengeScoreUpdateCheck( int _score )
		{
			// The comparison is strict, so a score equal to the best is not a new best and returns
			// false.
			bool IsUpdate = ( m_ChallengeBestScore < _score );

			if( IsUpdate )
			{
				m_ChallengeBestScore = _score;
			}

			return IsUpdate;
		}

		// チェックポイントステージ始まり
		public void SetLastCheckPoint( int _checkPoint )
		{
			lastCheckPoint = _checkPoint;
		}


		/// <summary>
		/// コードナンバー設定
		/// </summary>
		/// <param name="_versionCode"></param>
		public void SyncVersionCode( int _versionCode )
		{
			versionCode = _versionCode;
		}

		public void SyncVersionCode()
		{
			// Uses FirstStartUp.versionCode as the current code.
			SyncVersionCode( FirstStartUp.versionCode );
		}

		public void SetAreaIgnoreCount(int areanm, int count)
		{
			// Keeps the smaller value: with 1000 stored, 640 replaces it, and a later 800 is
			// ignored.
			if (Ignorecount[areanm] >= count)
			{
				Ignorecount[areanm] = count;
			}
		}
	}

	#endregion




	#region TempData

	[Serializable]
	public class TempData{


		// チェックポイントかどうか
		private bool m_IsCheckPointStart;
		public bool isCheckPointStart{
			get{ return m_IsCheckPointStart; }
			set{ m_IsCheckPointStart = value; }
		}

		// チェックポイントデバッグ用
		private int CheckPointNum;
		public int debugCheckPoint
		{
			get { return CheckPointNum; }
			set { CheckPointNum = value; }
		}

		//ゲームモード
		private Scene_Main.GameMode m_GameMode;
		public Scene_Main.GameMode gameMode
		{
			get { return m_GameMode; }
			set { m_GameMode = value;}
		}


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TempData(){
			isCheckPointStart 	= false;
			debugCheckPoint = -1;
			gameMode = Scene_Main.GameMode.None;
		}

	}

	#endregion






}
