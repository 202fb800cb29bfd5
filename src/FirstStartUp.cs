/*
 * On Awake, a saved version code below versionCode counts as a first launch. The code then records
 * the version, marks the first sword as owned, adds 10000 points, and sets language 0 for a
 * Japanese system language or 1 otherwise.
 */
using UnityEngine;

public class FirstStartUp : MonoBehaviour {

	public static readonly int versionCode = 1;

	void Awake () {
		if (CheckFirstBoot()) {
			//バージョンコードを初期化
			SaveLoad.GetPlayerData().versionCode = versionCode;
			//標準武器を設定
			SaveLoad.GetPlayerData().haveSwords[0] = 1;
			//起動時ポイント
			SaveLoad.GetPlayerData().AddPoint(10000);
			//言語初期化
			SetLanugage ();
		}
	}

	//初回起動かチェックする
	bool CheckFirstBoot () {
		return SaveLoad.GetPlayerData().versionCode < versionCode;
	}

	void SetLanugage(){
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			SaveLoad.GetPlayerData ().language = 0;
		} else {
			SaveLoad.GetPlayerData ().language = 1;
		}
	}
}
