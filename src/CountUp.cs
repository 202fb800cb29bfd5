using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// This is a plain object with no Update. The value is computed only when Count is polled, and the
/// finished event fires from inside that call.
/// </summary>
public class CountUp{
	/// <summary>
	/// カウント設定を格納するクラス
	/// </summary>
	public class CountSetting{
		private bool m_UnScaleTime;
		private bool m_ConvertToInt;
		
		public CountSetting(bool unscaleTime , bool convertToInt){
			unScaleTime = unscaleTime;
			this.convertToInt = convertToInt;
		}
		
		/// <summary>
		/// 時間Scaleに依らない計測を行うか
		/// </summary>
		public bool unScaleTime{
			get{ 
				return m_UnScaleTime;
			}
			set{
				m_UnScaleTime = value;
			}
		}
		
		/// <summary>
		/// カウントアップ値をint型にすべきか
		/// </summary>
		public bool convertToInt{
			get{ 
				return m_ConvertToInt;
			}
			set{
				m_ConvertToInt = value;
			}
		}
	}
	
	/// <summary>
	/// Countパラメーターを格納するクラス
	/// </summary>
	public class CountParams{
		private float m_CountFrom;
		private float m_CountTo;
		private float m_Duration;
		private float m_Delay;
		
		public CountParams(float from , float to , float duration , float delay){
			countFrom = from;
			countTo = to;
			this.duration = duration;
			this.delay = delay;
		}
		
		/// <summary>
		/// カウント開始値
		/// </summary>
		/// <value>The count from.</value>
		public float countFrom{
			get{
				return m_CountFrom;
			}
			set{
				m_CountFrom = value;
			}
		}
		
		/// <summary>
		/// カウント到達地
		/// </summary>
		/// <value>The count to.</value>
		public float countTo{
			get{
				return m_CountTo;
			}
			set{
				m_CountTo = value;
			}
		}
		
		
		/// <summary>
		/// カウントにかかる時間[秒]	
		/// </summary>
		/// <value>The duration.</value>
		public float duration{
			get{
				return m_Duration;
			}
			set{
				m_Duration = value;
			}
		}
		
		/// <summary>
		/// カウント開始までの遅延[秒]
		/// </summary>
		/// <value>The delay.</value>
		public float delay{
			get{
				return m_Delay;
			}
			set{
				m_Delay = value;
			}
		}
		
	}
	
	public enum CountState{
		NonInitialized,
		NotStarted,
		CountUp,
		Finished,
	}
	
	
	/// <summary>
	/// カウント現状設定
	/// </summary>
	private CountSetting m_CountSetting;
	
	/// <summary>
	/// カウント状態
	/// </summary>
	private CountState m_CountState;
	
	/// <summary>
	/// カウントパラメーター
	/// </summary>
	private CountParams m_CountParams;
	
	/// <summary>
	/// カウント開始時間
	/// </summary>
	private float m_StartTime;
	
	/// <summary>
	/// 経過影響度
	/// </summary>
	private float m_Factor;
	
	
	private CountFinishedEvent m_OnCountFinished;
	

	/// <summary>
	/// 時間Scaleに依らない計測を行うか
	/// </summary>
	public bool unScaleTime{
		get{ 
			return m_CountSetting.unScaleTime;
		}
		set{
			m_CountSetting.unScaleTime = value;
		}
	}
	
	/// <summary>
	/// 現在のカウント状態
	/// </summary>
	/// <value>The state of the current.</value>
	public CountState currentState{
		get{ 
			return m_CountState;
		}
	}
	
	/// <summary>
	/// カウントパラメーターの参照
	/// </summary>
	/// <value>The count parameter.</value>
	private CountParams countParams{
		get{
			return m_CountParams;
		}
	}
	
	
	/// <summary>
	/// 初期化されていなければ、初期化すべきエラーを発生し、
	/// カウントし終わっていればカウント最終値(countTo)をカウント現在値を返す
	/// それ以外の場合は値を計算しその値を返す
	/// </summary>
	/// <returns>The count.</returns>
	public float Count(){
		if (CheckState (CountState.NonInitialized)){
			throw new System.Exception("初期化されていません");
		}
		
		if(CheckState(CountState.Finished)) {
			return countParams.countTo;
		}
		
		if(!CheckState(CountState.CountUp)){
			return countParams.countFrom;
		}
		
		// The clock must match the one used in StartCount, or the elapsed time is measured against
		// the wrong start.
		var time = !unScaleTime ? Time.time : Time.unscaledTime;
		
		// During the start delay this returns countFrom.
		if(time < m_StartTime){
			return	countParams.countFrom;
		}
		
		// For example, counting from 0 to 100 over 2 seconds and polled 0.5 seconds after the
		// start gives a factor of 0.25, which yields 25. Lerp clamps the factor, so late polls
		// give countTo.
		m_Factor =  (time - m_StartTime) / countParams.duration;
		var tmp = Mathf.Lerp(countParams.countFrom,countParams.countTo,m_Factor);
		
		// The result is rounded to a whole number when the setting asks for it.
		var result = m_CountSetting.convertToInt ? Mathf.Round(tmp) : tmp;
		
		// This fires once, on the first poll at or after the duration ends. Later calls return
		// countTo from the Finished check.
		if(m_Factor >= 1.0f){
			m_CountState = CountState.Finished;
			m_OnCountFinished.Invoke();
		}
		
		return result;
		
	}
	
	/// <summary>
	/// カウント開始
	/// </summary>
	public void StartCount(){
		// Counting starts only from NotStarted, so restarting a running or finished count goes
		// through SetCount.
		if (!CheckState(CountState.NotStarted)){
			return;
		}
		
		// The delay is folded into the start time, so the factor stays negative until it passes.
		m_StartTime	= countParams.delay + (!unScaleTime ? Time.time : Time.unscaledTime);
		m_CountState = CountState.CountUp;
	}
	
	/// <summary>
	/// 状態比較
	/// </summary>
	/// <returns><c>true</c>, if state was checked, <c>false</c> otherwise.</returns>
	/// <param name="state">State.</param>
	private bool CheckState(CountState state){
		return currentState == state;
	}
	
	/// <summary>
	/// カウント参照の設定
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public void SetCount(float from , float to){
		if (CheckState (CountState.NonInitialized)){
			throw new System.Exception("初期化されていません");
		}
		
		countParams.countFrom	= from;
		countParams.countTo	= to;
		
		// When already counting or finished, the count restarts at once with the new range. When
		// NotStarted, only the values change and StartCount must still be called.
		if( !CheckState(CountState.NotStarted) ){
			m_CountState = CountState.NotStarted;
			StartCount();
		}
	}
	
	/// <summary>
	/// カウント参照の設定
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public void SetCount(float from , float to , float duration , float delay = 0){
		// Duration and delay are stored before SetCount so that an immediate restart uses them.
		countParams.duration = duration;
		countParams.delay = delay;
		
		SetCount(from , to);
		
	}
	
	public void AddOnFinishedAction(UnityAction _action){
		// A null action is ignored.
		if (_action == null) {
			return;
		}
		m_OnCountFinished.AddListener (_action);
	}
	
	public void RemoveOnFinishedAction(UnityAction _action){
		if (_action == null) {
			return;
		}
		m_OnCountFinished.RemoveListener (_action);
	}
	
	
	
	public class CountFinishedEvent : UnityEvent{}
	
	/// <summary>
	/// コンストラクタ(初期設定の設定)
	/// </summary>
	public CountUp() : this(0,0,1.0f,0 , false , false){}
	/// <summary>
	/// コンストラクタ(カウント設定)
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public CountUp(float from , float to , float duration = 1.0f , float delay = 0 , bool unScaleTime = false , bool convertToInt = false){
		m_CountParams = new CountParams(from, to, duration , delay );
		m_CountSetting = new CountSetting(unScaleTime , convertToInt);
		// A duration of zero or less starts as Finished, so Count returns countTo without dividing
		// by the duration.
		m_CountState = duration <= 0 ? CountState.Finished : CountState.NotStarted;
		m_OnCountFinished = new CountFinishedEvent ();
	}

}
