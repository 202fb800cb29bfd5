/*
 * Snaps a horizontally scrolled strip to one of four fixed x positions. Once the mouse is released
 * and the parent ScrollRect slows below 80, Update picks the nearest anchor and eases there over
 * Scrolltime. Arrow lets the player step the selection by hand instead. Both paths share
 * TargetPosX, timecount and SelectSwordNm, and ArrowCheck hides the arrow at either end when an
 * ease finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;

public class AreaScroll : MonoBehaviour
{
    ScrollRect ScrollR;

    float timecount;
    /// <summary>
    /// Ordered snap targets in local x, indexed by SelectSwordNm.
    /// </summary>
    int[] AnchorPos = { -575, -866, -1158, -1449 };
    private float Scrolltime = 0.2f;
    [SerializeField]
    private GameObject[] ArrowObj = new GameObject[2];

    private float TargetPosX;

    bool AutoScrollFlg;
    /// <summary>
    /// Set on release and cleared on press or when an ease ends, so one release starts at most one
    /// snap.
    /// </summary>
    bool HangUpFlag;
    int SelectSwordNm;

    private float PosX
    {
        get { return this.transform.localPosition.x; }
        set { this.transform.localPosition = new Vector3(value, this.transform.localPosition.y, this.transform.localPosition.z); }
    }


    // Use this for initialization
    void Start()
    {
        ScrollR = this.transform.parent.GetComponent<ScrollRect>();
    }
    
    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButton(0))
        {
            HangUpFlag = false;
        }

        if (Input.GetMouseButtonUp(0))
        {

            HangUpFlag = true;

        }

        if (Mathf.Abs(ScrollR.velocity.x) < 80 && !AutoScrollFlg && HangUpFlag)
        {

			// The nearest anchor wins, and a tie goes to the lower index because the test is
			// strictly greater; for example x = -700 gives distances 125, 166, 458 and 749, so
			// index 0.
			int MinAnchorNm = 0;
			for (int i = 1; i < AnchorPos.Length; i++)
			{
				float AbsLeft = Mathf.Abs(AnchorPos[MinAnchorNm] - this.transform.localPosition.x);
				float AbsRight = Mathf.Abs(AnchorPos[i] - this.transform.localPosition.x);

				if (AbsLeft > AbsRight)
				{
					MinAnchorNm = i;
				}

			}

			SelectSwordNm = MinAnchorNm;

			TargetPosX = PosX;
            timecount = 0;

            AutoScrollFlg = true;

        }

        if (AutoScrollFlg)
        {

            timecount += Time.deltaTime;

            float T = timecount / Scrolltime;

            // Mathf.Lerp clamps T at 1, so frames past Scrolltime do not overshoot the anchor.
            PosX = Mathf.Lerp(TargetPosX, AnchorPos[SelectSwordNm], T);

            if (T >= 1)
            {

                PosX = AnchorPos[SelectSwordNm];

                // Zeroing the inertia keeps the ScrollRect from carrying the content off the
                // anchor again.
                ScrollR.velocity = Vector3.zero;

                AutoScrollFlg = false;

                HangUpFlag = false;
                ArrowCheck();
            }

        }


    }

    private void ArrowCheck()
    {
        ArrowObj[0].SetActive(true);
        ArrowObj[1].SetActive(true);

        if (SelectSwordNm == 0)
        {
            ArrowObj[0].SetActive(false);
        }

        if (SelectSwordNm == AnchorPos.Length - 1)
        {
            ArrowObj[1].SetActive(false);
        }
    }

    public void Arrow(int addnm)
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select", 1f, false);
        SelectSwordNm += addnm;
        // Clamping keeps the index inside AnchorPos; for example 3 + 1 stays 3.
        SelectSwordNm = Mathf.Clamp(SelectSwordNm, 0, AnchorPos.Length - 1);
        // Setting this skips the nearest-anchor pick in Update, so the anchor chosen here is the
        // one eased to.
        AutoScrollFlg = true;
        timecount = 0;
        TargetPosX = PosX;
    }

}
