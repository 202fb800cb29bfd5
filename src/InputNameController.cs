using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The name entry view. Close saves a non-empty name and then calls the action given to Open.
/// </summary>
public class InputNameController : MonoBehaviour
{
	[SerializeField]
	private GameObject m_View;

	[SerializeField]
	private InputField m_InputField;

	/// <summary>
	/// Shows the saved name, if set.
	/// </summary>
	[SerializeField]
	private Text m_NameText;

	private UnityAction m_Action;

	void Start()
	{
		UpdateName();
	}

	/// <summary>
	/// A name counts only with a visible character; spaces around it are dropped.
	/// </summary>
	public static bool IsValidName(string _name)
	{
		return !string.IsNullOrEmpty(_name) && _name.Trim().Length > 0;
	}

	public void Open(UnityAction _action)
	{
		m_Action = _action;
		m_InputField.text = SaveLoad.GetPlayerData().PlayerName;
		m_View.SetActive(true);
	}

	public void Close()
	{
		m_View.SetActive(false);
		string l_name = m_InputField.text;
		if (!IsValidName(l_name))
		{
			return;
		}
		SaveLoad.GetPlayerData().PlayerName = l_name.Trim();
		SaveLoad.Save();
		UpdateName();
		UnityAction l_action = m_Action;
		m_Action = null;
		if (l_action != null)
		{
			l_action();
		}
	}

	void UpdateName()
	{
		if (m_NameText != null)
		{
			m_NameText.text = SaveLoad.GetPlayerData().PlayerName;
		}
	}
}
