/*
 * Base for UI elements that show Japanese or English content. Each enabled instance sits in a
 * static list and applies the saved language when it starts or is re-enabled. The static Localize
 * switches the saved language and reapplies it to every listed element.
 */
using UnityEngine;
using System.Collections.Generic;
using Text = UnityEngine.UI.Text;

/// <summary>
/// LocalizeUI : UIに対してローカライズがかかってる
/// </summary>
public abstract class LocalizeUI : MonoBehaviour
{
    /// <summary>
    /// localize配列
    /// </summary>
    public static List<LocalizeUI> m_LocalizeList = new List<LocalizeUI>();
    /// <summary>
    /// languageNumber
    /// </summary>
    private static int LanguageNum = 0;

    /// <summary>
    /// 言語スタートしたか
    /// </summary>
    private bool m_isStart;

    void Start()
    {
        m_isStart = true;
        LanguageNum = SaveLoad.data.playerData.language;
        OnLocalize(LanguageNum);
    }


    /// <summary>
    /// OnEnable
    /// </summary>
    private void OnEnable()
    {
        //ローカライズのリストに格納する
        m_LocalizeList.Add(this);
        // OnEnable runs before Start on first activation, so applying is left to Start, after
        // subclasses have used Awake to find their target component.
        if (!m_isStart)
        {
            return;
        }
        LanguageNum = SaveLoad.data.playerData.language;
        OnLocalize(LanguageNum);
    }

    /// <summary>
    /// OnLocalize
    /// </summary>
    public abstract void OnLocalize(int languagenum = 0);

    /// <summary>
    /// static関数 : ローカライズが変わるときすべてのローカライズをかける
    /// </summary>
    public static void Localize()
    {
        LanguageNum = SaveLoad.data.playerData.language;
        // Toggles between 0 and 1: a saved 0 becomes 1, and any other value becomes 0.
        LanguageNum = LanguageNum == 0 ? 1 : 0;
        SaveLoad.data.playerData.language = LanguageNum;

        foreach (LocalizeUI localize in m_LocalizeList)
        {
            localize.OnLocalize(LanguageNum);

        }
    }

    /// <summary>
    /// ローカライズのオブジェクトが無効になった時に言語の変更を行う為のリストから削除する
    /// </summary>
    void OnDisable()
    {
        m_LocalizeList.Remove(this);
    }
}
