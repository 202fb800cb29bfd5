using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所持ポイント量
/// </summary>
public class PossesionPointView : MonoBehaviour {

    [SerializeField]
    private bool IsChangeScore = true; //スコアカウント変化するか

    private Text m_PossesionPointText;

    private bool m_Started;
    private float m_StartTime;
    private float m_Factor;

    private float delay;
    private int count;
    private float duration;
    private int point;

    /// <summary>
    /// 所持ポイントテキスト
    /// </summary>
    private Text GetText {
        get {
            if (m_PossesionPointText == null) {
                m_PossesionPointText = GetComponent<Text>();
            }
            return m_PossesionPointText;
        }
    }

    /// <summary>
    /// アクティブ入力時
    /// </summary>
    private void OnEnable() {
        UpdateView();
    }

    /// <summary>
    /// 起動時
    /// </summary>
    private void Awake() {
        UpdateView();
    }

    /// <summary>
    /// 値の設定
    /// </summary>
    public void SetValue(int _count, float _duration, float _delay) {

        // Restarts Update, which disables itself again when the count finishes. Enabling first lets
        // OnEnable refresh point before the gain is stored.
        enabled = true;

        // The target is the displayed value plus the gain, and the text counts from point toward
        // it.
        count = point + _count;

        // The gain is stored at once, while the text catches up over time.
        SaveLoad.data.playerData.AddPoint(_count);

        duration = _duration;
        delay = _delay;
        // Clearing this makes Update measure the delay from its first frame after this call.
        m_Started = false;
    }

    /// <summary>
    /// 更新時
    /// </summary>
    private void Update() {

        // With this off, the text keeps the value set by UpdateView.
        if(!IsChangeScore){
            return;
        }

        float now = Time.time;

        if (!m_Started) {

            m_Started = true;
            // The delay is added only once, on the first running frame.
            m_StartTime = now + delay;
        }

        if (now < m_StartTime) {
            return;
        }

        m_Factor = (now - m_StartTime) / duration;

        float newValue = Mathf.Lerp(point, count, m_Factor);
        // This rounds up. From 100 to 150 at factor 0.51, Lerp gives 125.5 and the text shows 126.
        int roundValue = Mathf.CeilToInt(newValue);

        // テキストの更新
        GetText.text = roundValue.ToString();

        // Lerp clamps the factor to 1, so the last frame shows exactly count before Update stops.
        if (m_Factor > 1) {
            enabled = false;
        }
    }

    /// <summary>
    /// ビューの更新
    /// </summary>
    public void UpdateView() {

        // point is assigned only here, so SetValue starts from the total read at the last refresh.
        this.point = SaveLoad.GetPlayerData().havePoints;

        // テキストの更新
        GetText.text = point.ToString();
    }
}
