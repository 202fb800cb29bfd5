using UnityEngine;

/// <summary>
/// ローカライズ : UIのイメージ
/// </summary>
public class LocalizeUIImage : LocalizeUI
{
    /// <summary>
    /// 日本語画像
    /// </summary>
    [SerializeField]
    private Sprite Image_JP;

    /// <summary>
    /// 英語画像
    /// </summary>
    [SerializeField]
    private Sprite Image_EN;

    /// <summary>
    ///ローカライズさせる対象 
    /// </summary>
    private UnityEngine.UI.Image m_Target;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // ローカライズさせる対象を探してくる
        m_Target = GetComponent<UnityEngine.UI.Image>();
    }

    /// <summary>
    /// OnLocalize
    /// </summary>
    public override void OnLocalize(int languagenum = 0)
    {
        // m_Target is set in Awake, which Unity runs before Start and OnEnable call this.
        m_Target.SetSprite(SelectSp(languagenum));

        // The Image is resized to the chosen sprite's pixel size, because the two language images
        // can differ in size.
        m_Target.SetNativeSize();
    }

    /// <summary>
    /// SelectSp : 画像差分
    /// </summary>
    /// <param name="_langnum">_langnum</param>
    /// <returns> str</returns>
    private Sprite SelectSp(int _langnum)
    {
        //初期値は日本語
        Sprite spt = Image_JP;

        //言語が1(英語)
        if (_langnum == 1)
        {
            return Image_EN;
        }

        // Any value other than 1, including unexpected ones, falls back to the Japanese sprite.
        return spt;
    }
}
