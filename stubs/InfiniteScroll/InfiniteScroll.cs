// Stand-in for the InfiniteScroll uGUI list: items copied from a prefab, laid out every ItemScale, wrapped around as the content moves.
using System.Collections.Generic;
using UnityEngine;

public class InfiniteScroll : MonoBehaviour
{
	public enum Direction { VERTICAL, HORIZONTAL }

	// The item copied for each entry (a prefab or a template object).
	[SerializeField]
	private RectTransform m_ItemBase;
	[SerializeField]
	private int m_InstantiateItemCount = 9;
	// Distance between items along the direction; when not above 0, the item's size along it.
	[SerializeField]
	private float m_ItemScale = -1f;

	public Direction direction;
	public List<RectTransform> m_itemList = new List<RectTransform>();
	// Set while an arrow button moves the list (FixedScrollRect does not snap meanwhile).
	public bool IsArrowScroll { get; set; }

	private float m_DiffPreFramePosition;
	private int m_CurrentItemNo;

	public float ItemScale
	{
		get
		{
			if (m_ItemScale <= 0f && m_ItemBase != null)
			{
				m_ItemScale = direction == Direction.VERTICAL ? m_ItemBase.sizeDelta.y : m_ItemBase.sizeDelta.x;
			}
			return m_ItemScale;
		}
	}

	private float AnchoredPosition
	{
		get
		{
			var rt = (RectTransform)transform;
			return direction == Direction.VERTICAL ? -rt.anchoredPosition.y : rt.anchoredPosition.x;
		}
	}

	void Start()
	{
		IInfiniteScrollSetup[] setups = GetComponents<IInfiniteScrollSetup>();
		for (int i = 0; i < m_InstantiateItemCount; i++)
		{
			var item = Instantiate(m_ItemBase);
			item.SetParent(transform, false);
			item.name = m_ItemBase.name + i;
			item.gameObject.SetActive(true);
			Place(item, i);
			m_itemList.Add(item);
			foreach (IInfiniteScrollSetup setup in setups) setup.OnUpdateItem(i, item.gameObject);
		}
		foreach (IInfiniteScrollSetup setup in setups) setup.OnPostSetupItems();
	}

	void Place(RectTransform item, int no)
	{
		float pos = ItemScale * no;
		item.anchoredPosition = direction == Direction.VERTICAL ? new Vector2(0f, -pos) : new Vector2(pos, 0f);
	}

	// Items that went two places out at one end move to the other end and are updated.
	void Update()
	{
		if (m_itemList.Count == 0 || ItemScale <= 0f)
		{
			return;
		}
		IInfiniteScrollSetup[] setups = GetComponents<IInfiniteScrollSetup>();
		while (AnchoredPosition - m_DiffPreFramePosition < -ItemScale * 2f)
		{
			m_DiffPreFramePosition -= ItemScale;
			RectTransform item = m_itemList[0];
			m_itemList.RemoveAt(0);
			m_itemList.Add(item);
			int no = m_CurrentItemNo + m_itemList.Count;
			Place(item, no);
			foreach (IInfiniteScrollSetup setup in setups) setup.OnUpdateItem(no, item.gameObject);
			m_CurrentItemNo++;
		}
		while (AnchoredPosition - m_DiffPreFramePosition > 0f)
		{
			m_DiffPreFramePosition += ItemScale;
			RectTransform item = m_itemList[m_itemList.Count - 1];
			m_itemList.RemoveAt(m_itemList.Count - 1);
			m_itemList.Insert(0, item);
			m_CurrentItemNo--;
			Place(item, m_CurrentItemNo);
			foreach (IInfiniteScrollSetup setup in setups) setup.OnUpdateItem(m_CurrentItemNo, item.gameObject);
		}
	}
}
