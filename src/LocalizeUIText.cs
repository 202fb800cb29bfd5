using UnityEngine;

/// <summary>
/// ローカライズ : UIのテキスト
/// </summary>
public class LocalizeUIText : LocalizeUI
{
    /// <summary>
    /// 日本語テキスト
    /// </summary>
    [SerializeField]
    private string Text_JP;

    /// <summary>
    /// 英語テキスト
    /// </summary>
    [SerializeField]
    private string TEXT_EN;

    /// <summary>
    ///ローカライズさせる対象 
    /// </summary>
    private UnityEngine.UI.Text m_Target;

    // Use this for initialization
    void Awake()
    {
        // ローカライズさせる対象を探してくる
        m_Target = GetComponent<UnityEngine.UI.Text>();
    }

    /// <summary>
    /// OnLocalize
    /// </summary>
    public override void OnLocalize(int languagenum = 0)
    {

        // Only 1 selects English; 0 and any other value show the Japanese string.
        m_Target.text = SelectText(languagenum);
        m_Target.SetNativeSize();

    }

    /// <summary>
    /// SelectText : 日本語テキストと英語テキストの差分
    /// </summary>
    /// <param name="_langnum">_langnum</param>
    /// <returns> str</returns>
    private string SelectText(int _langnum)
    {
        //初期値は日本語
        string str = Text_JP;

        //言語が1(英語)
        if (_langnum == 1)
        {
            str = TEXT_EN;
        }

        // A null or empty serialized string blanks the label.
        return str;
    }
}
