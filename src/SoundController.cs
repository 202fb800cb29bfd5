/*
 * Shows the sound on/off icons and keeps the saved soundToggle flag in step with AudioManager's
 * silent mode. Start applies the saved flag once. Each button press plays the select sound effect
 * and then flips the flag. A true flag means sound on, so AudioManager receives its inverse.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// サウンド管理
/// </summary>
public class SoundController : MonoBehaviour {

    [SerializeField] private Image m_SoundOnImage;
    [SerializeField] private Image m_SoundOffImage;

    /// <summary>
    /// サウンドONの画像
    /// </summary>
    public Image soundOnImage {
        get { return m_SoundOnImage; }
    }

    /// <summary>
    /// サウンドOFFの画像
    /// </summary>
    public Image soundOffImage {
        get { return m_SoundOffImage; }
    }

    /// <summary>
    /// サウンド画像
    /// </summary>
	private Image soundImage {
        get;
        set;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Start() {
        var isToggle = SaveLoad.GetPlayerData().soundToggle;

        SetSoundIcon(isToggle);
        SetSoundSetting(isToggle);
    }

    /// <summary>
    /// サウンドボタンがクリックされた時
    /// </summary>
    public void OnSoundButtonDown() {

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");

        // The new value is read from the saved player data rather than the icons, so it stays
        // correct even if the icons were changed elsewhere.
        var isToggle = !SaveLoad.GetPlayerData().soundToggle;

        SetSoundIcon(isToggle);
        SetSoundSetting(isToggle);
    }

    /// <summary>
    /// サウンド設定
    /// </summary>
    /// <param name="_toggle">sound on/off</param>
    private void SetSoundSetting(bool _toggle) {

        SaveLoad.GetPlayerData().soundToggle = _toggle;
        // ToggleSilent takes the opposite meaning: a toggle of true (sound on) sends false (not
        // silent).
        SingletonMonoBehaviour<AudioManager>.Instance.ToggleSilent(!_toggle);
    }

    /// <summary>
    /// ON/OFFアイコンが切り替わる
    /// </summary>
    /// <param name="_toggle">sound on/off</param>
    private void SetSoundIcon(bool _toggle) {
        // Exactly one of the two images is active at any time, chosen by the flag.
        soundOnImage.gameObject.SetActive(_toggle);
        soundOffImage.gameObject.SetActive(!_toggle);
    }
}
