using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The new-sword notice. Open queues a sword; the notice shows one sword at a time and Close
/// moves on to the next queued one.
/// </summary>
public class GetNewSword : MonoBehaviour
{
	private const string MessageJP = "新しい刀【{0}】を手に入れた!";
	private const string MessageEN = "You got a new sword: {0}!";

	[SerializeField]
	private GameObject m_View;

	[SerializeField]
	private Text m_MessageText;

	[SerializeField]
	private Image m_SwordImage;

	/// <summary>
	/// The sword items by id, for their names and pictures.
	/// </summary>
	[SerializeField]
	private Sword[] m_Swords = new Sword[5];

	private Queue<int> m_Queue = new Queue<int>();

	public bool isOpen
	{
		get { return m_View.activeSelf; }
	}

	public void Open(int _id)
	{
		m_Queue.Enqueue(_id);
		if (!m_View.activeSelf)
		{
			ShowNext();
		}
	}

	public void Close()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
		ShowNext();
	}

	void ShowNext()
	{
		if (m_Queue.Count == 0)
		{
			m_View.SetActive(false);
			return;
		}
		int l_id = m_Queue.Dequeue();
		Sword l_sword = m_Swords[l_id];
		m_MessageText.text = string.Format(SaveLoad.GetPlayerData().language == 0 ? MessageJP : MessageEN, l_sword.swordName);
		if (m_SwordImage != null)
		{
			m_SwordImage.sprite = l_sword.swordSprite;
		}
		m_View.SetActive(true);
	}
}
