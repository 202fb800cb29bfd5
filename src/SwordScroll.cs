/*
 * Snap scrolling for a row of sword images inside a parent ScrollRect. After the pointer is
 * released and the horizontal scroll speed drops below 250, the nearest entry in AnchorPos is
 * chosen. localPosition.x is then lerped from its current value to that anchor over Scrolltime
 * seconds. When the lerp ends, the chosen Sword's Init is called, the ScrollRect is stopped and
 * the arrow visibility is updated. The Arrow buttons step the selection and reuse the same lerp
 * through AutoScrollFlg, TargetPosX and timecount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 剣の画像スクロール
/// </summary>
public class SwordScroll : MonoBehaviour {

    // ScrollRect
    private ScrollRect ScrollR;

    //時間カウント
    private float timecount;

    //剣の現在位置保存用
    private float TargetPosX;

    //自動スクロールのフラグ
    private bool AutoScrollFlg;

    // trueになると自動でスクロールを始める
    private bool HangUpFlag;

    //どの剣が選択されているか
    private int SelectSwordNm;

    /// <summary>
    /// Two arrow objects: the first is hidden at index 0 and the second at the last anchor. SwordSc
    /// is indexed by SelectSwordNm, so it needs an entry for every anchor.
    /// </summary>
    [SerializeField]
    private GameObject[] ArrowObj = new GameObject[2];
    //剣の個数
    [SerializeField]
    private Sword[] SwordSc = new Sword[5];

    //アンカーの位置
    private int[] AnchorPos = { -667, -1867, -3045, -4289, -5461 };

    // 移動する時間
    private float Scrolltime = 0.2f;

    /// <summary>
    /// Reads and writes only the local x coordinate, leaving y and z unchanged.
    /// </summary>
    private float PosX {
        get {
            return transform.localPosition.x;
        }
        set {
            transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z);
        }
    }

    // Use this for initialization
    void Start () {
        // 選択されている剣を予め選択されているものに設定。
        SelectSwordNm = SaveLoad.data.playerData.selectedSword;

        // 選択された剣に位置合せ
        PosX = AnchorPos[SelectSwordNm];

        // ScrollRect参照
        ScrollR = transform.parent.GetComponent<ScrollRect>();
	}

    // Update is called once per frame
    void Update() {
        // スワイプしているとき
        if (Input.GetMouseButton(0)) {
            // While the button is held, snapping is kept off so it cannot start in the middle of a
            // drag.
            HangUpFlag = false;
        }

        // スワイプを止めたとき
        if (Input.GetMouseButtonUp(0)) {
            // Set only on the frame of release; the snap check below waits for both this flag and
            // a low scroll speed.
            HangUpFlag = true;
        }

        // よりスクロールしているほうへと移動処理
        if (Mathf.Abs(ScrollR.velocity.x) < 250 && (AutoScrollFlg == false && HangUpFlag == true)) {

            // Linear search for the anchor closest to the current x. For example, at x = -1000 the
            // distance to -667 is 333 and to -1867 is 867, so index 0 wins.
            int n = 0;
            for (int num = 1; num < AnchorPos.Length; num++) {
                // 小さい方に代入
                float PosSub1 =  Mathf.Abs(AnchorPos[n] - transform.localPosition.x);
                float PosSub2 =  Mathf.Abs(AnchorPos[num] - transform.localPosition.x);
                if (PosSub1 > PosSub2) {
                    n = num;
                }
            }

            SelectSwordNm = n;
            // Stores the current x as the start point of the lerp, not its end point.
            TargetPosX = PosX;
            timecount = 0.0f;
            // Setting AutoScrollFlg keeps this block from running again while the lerp is in
            // progress.
            AutoScrollFlg = true;
        }

        // 指定した位置まで自動スクロール
        if (AutoScrollFlg) {

            timecount += Time.deltaTime;
            // progress keeps growing past 1; Mathf.Lerp clamps it, and the check below ends the
            // lerp.
            float progress = timecount / Scrolltime;

            //スムーズに移動
            PosX = Mathf.Lerp(TargetPosX, AnchorPos[SelectSwordNm], progress);

            // 移動後
            if (progress >= 1.0f) {
                // 中心に配置されたものに対してInit関数を呼び出し
                SwordSc[SelectSwordNm].Init();
                // The x position is then set exactly to the anchor, and the ScrollRect velocity is
                // zeroed so leftover inertia cannot pull the row away.
                AutoScrollFlg = false;
                // 誤差が無いように、いい感じの数値にキャスト
                PosX = AnchorPos[SelectSwordNm];
                // 強制的にストップさせる
                ScrollR.velocity = Vector3.zero;
                // 自動スクロールを一旦止める
                HangUpFlag = false;

                // Arrows are refreshed only when a snap finishes, so Start leaves them as they
                // were set in the scene.
                ArrowCheck();
            }
        }
    }

    /// <summary>
    /// 両端に到達した際に矢印を消す
    /// </summary>
    private void ArrowCheck() {

        // Both arrows are shown first, and then the one at an end of the row is hidden.
        ArrowObj[0].SetActive(true);
        ArrowObj[1].SetActive(true);

        if (SelectSwordNm == 0) {
            ArrowObj[0].SetActive(false);
        }

        if (SelectSwordNm == AnchorPos.Length - 1) {
            ArrowObj[1].SetActive(false);
        }
    }

    /// <summary>
    /// 矢印を押した
    /// </summary>
    /// <param name="addnm"></param>
    public void Arrow(int addnm) {

        // addnm is a step such as -1 or +1. It is clamped to the valid range, so stepping past an
        // end, for example 4 + 1, stays at 4 but still runs a short lerp to the same anchor.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");

        SelectSwordNm += addnm;
        SelectSwordNm = Mathf.Clamp(SelectSwordNm, 0, AnchorPos.Length - 1);
        AutoScrollFlg = true;
        timecount = 0.0f;
        // As with the nearest-anchor snap, the lerp starts from the current x.
        TargetPosX = PosX;
    }
}
