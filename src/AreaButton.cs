using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An area button of the title (tag "AreaButton"), or with RankingButton a ranking button (tag
/// "RankingButton"). Scene_Title finds it under the pointer and calls Touch, then Init when the
/// press ends; the area is open when it is not above the saved last check point.
/// </summary>
public class AreaButton : MonoBehaviour
{
	/// <summary>
	/// The ranking text lists at most this many players, then the player's own rank.
	/// </summary>
	public const int RankingShowCount = 10;

	private static readonly Color PressedColor = new Color(0.6f, 0.6f, 0.6f, 1f);

	[SerializeField]
	private int m_AreaNum;

	[SerializeField]
	private Image m_Image;

	[SerializeField]
	private GameObject m_LockMark;

	[SerializeField]
	private GameObject m_CompleteMark;

	/// <summary>
	/// The ranking panel's text that RankingOpen fills.
	/// </summary>
	[SerializeField]
	private Text m_RankingText;

	private bool m_Pressed;

	public int AreaNum
	{
		get { return m_AreaNum; }
	}

	public bool IsUnRock
	{
		get { return AreaNum <= SaveLoad.GetPlayerData().lastCheckPoint; }
	}

	/// <summary>
	/// No area object was let pass uncut on its best run.
	/// </summary>
	public bool IsComplete
	{
		get { return SaveLoad.GetPlayerData().Ignorecount[AreaNum] == 0; }
	}

	public bool isPressed
	{
		get { return m_Pressed; }
	}

	void Start()
	{
		Init();
	}

	void Update()
	{
		// A locked button is never released by Scene_Title, so the press ends with the pointer.
		if (m_Pressed && !IsUnRock && !Input.GetMouseButton(0))
		{
			Init();
		}
	}

	public void Touch()
	{
		m_Pressed = true;
		if (m_Image != null)
		{
			m_Image.color = PressedColor;
		}
	}

	public void Init()
	{
		m_Pressed = false;
		if (m_Image != null)
		{
			m_Image.color = Color.white;
		}
		if (m_LockMark != null)
		{
			m_LockMark.SetActive(!IsUnRock);
		}
		if (m_CompleteMark != null)
		{
			m_CompleteMark.SetActive(IsUnRock && IsComplete && GetComponent<RankingButton>() == null);
		}
	}

	public void RankingOpen()
	{
		m_RankingText.text = SaveLoad.GetPlayerData().language == 0 ? "読み込み中..." : "Loading...";
		SingletonCustom<NiftyNetwork>.Instance.CallGetRank(AreaNum, OnGetRank);
	}

	void OnGetRank(NiftyNetwork.ReturnServer _server)
	{
		if (this == null || m_RankingText == null)
		{
			return;
		}
		m_RankingText.text = RankingString(AreaNum, _server, SaveLoad.GetPlayerData().language);
	}

	/// <summary>
	/// The ranking panel's text for an answer: the area, rank / name / score lines, the own rank.
	/// </summary>
	public static string RankingString(int _area, NiftyNetwork.ReturnServer _server, int _language)
	{
		bool l_jp = _language == 0;
		if (!_server.success)
		{
			return l_jp ? "ランキングを取得できませんでした" : "Could not get the ranking";
		}
		var l_sb = new StringBuilder();
		l_sb.AppendLine(string.Format(l_jp ? "エリア{0} ランキング" : "AREA {0} RANKING", _area + 1));
		NiftyNetwork.RankData[] l_list = _server.rankListData.rankList ?? new NiftyNetwork.RankData[0];
		for (int i = 0; i < l_list.Length && i < RankingShowCount; i++)
		{
			l_sb.AppendLine(string.Format("{0}. {1} {2}", l_list[i].num, l_list[i].userName, l_list[i].score));
		}
		l_sb.Append(string.Format(l_jp ? "あなたの順位: {0}位" : "YOUR RANK: {0}", _server.rankListData.myNum));
		return l_sb.ToString();
	}
}
