/*
 * Loads a string list from PlayerPrefs on Start and shows its count in a TextMesh. Write appends
 * 10000 entries and saves the list back under the same key.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefsTest : MonoBehaviour
{
	[SerializeField]
	private TextMesh log = null;             // ログ
	[SerializeField]
	private List<string> prefsList = new List<string>();

	private void Start()
	{
		Read();
	}

	// 読み込み
	private void Read()
	{
		log.text = "取得中...";

		// Returns an empty list when the key is missing, so the first run shows Count:0.
		prefsList = PlayerPrefsUtility.LoadList<string>("prefsList");

		log.text = "Count:" + prefsList.Count;
	}

	// 書き込み
	private void Write()
	{
		log.text = "書き込み中...";
		for (int i = 0; i < 10000; i++)
		{
			prefsList.Add("Test");
		}

		// 重複を除く
		var hash = new HashSet<string>();
		for (int i = 0; i < prefsList.Count; i++)
		{
			hash.Add(prefsList[i]);
		}
		hash.Contains("");

		// PlayerPrefsに書き込む
		PlayerPrefsUtility.SaveList<string>("prefsList", prefsList);
		
		log.text = "Count:" + prefsList.Count;
	}
}
