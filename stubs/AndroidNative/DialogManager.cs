// Stand-in for the Android native dialog plug-in (DialogManager): logs the dialog and answers "not now" unless a test sets Answer.
using System;

public class DialogManager
{
	// The answer every select dialog gets (true: the positive button).
	public static bool Answer = false;

	static readonly DialogManager s_Instance = new DialogManager();
	public static DialogManager Instance { get { return s_Instance; } }

	string m_Decide = "Yes", m_Cancel = "No", m_Close = "Close";

	public void SetLabel(string decide, string cancel, string close)
	{
		m_Decide = decide; m_Cancel = cancel; m_Close = close;
		SdkLog.Log("[Dialog] SetLabel " + decide + " / " + cancel + " / " + close);
	}

	public void ShowSelectDialog(string message, Action<bool> callback)
	{
		SdkLog.Log("[Dialog] ShowSelectDialog \"" + message + "\" [" + m_Decide + "|" + m_Cancel + "] -> " + (Answer ? m_Decide : m_Cancel));
		if (callback != null) callback(Answer);
	}
}
