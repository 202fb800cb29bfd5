/*
 * Plays music and sound effects chosen by clip name from a serialized list, through two
 * AudioSources: one loops the BGM, the other plays effects. Awake keeps one instance across scene
 * loads and destroys later copies. Muting applies to both sources together, and isSilent reads the
 * BGM source.
 */
using UnityEngine;

/// <summary>
/// BGM and sound effects by clip name; one instance survives scene loads.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {

	[SerializeField]
	private AudioClip[] m_Clips = new AudioClip[0];

	[SerializeField]
	private AudioSource m_BGMSource = null;

	[SerializeField]
	private AudioSource m_SESource = null;

	public bool isSilent {
		get {
			return m_BGMSource.mute;
		}
	}

	void Awake() {
		// Any copy that is not Instance removes its own object before DontDestroyOnLoad.
		if (this != Instance) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Linear search where the first match wins. An unknown name warns and returns null, and both
	/// players then do nothing.
	/// </summary>
	AudioClip GetClip(string _name) {
		foreach (AudioClip clip in m_Clips) {
			if (clip != null && clip.name == _name) {
				return clip;
			}
		}
		Debug.LogWarning("AudioManager: no clip " + _name);
		return null;
	}

	public void PlayBGM(string _name) {
		AudioClip clip = GetClip(_name);
		// Asking for the clip already playing does not restart it.
		if (clip == null || (m_BGMSource.clip == clip && m_BGMSource.isPlaying)) {
			return;
		}
		m_BGMSource.clip = clip;
		m_BGMSource.loop = true;
		m_BGMSource.Play();
	}

	public void RePlayBGM() {
		if (m_BGMSource.clip != null && !m_BGMSource.isPlaying) {
			m_BGMSource.Play();
		}
	}

	/// <summary>
	/// With _overlap false the effect replaces the one playing instead of layering on it.
	/// </summary>
	public void PlaySE(string _name, float _volume = 1f, bool _overlap = true) {
		AudioClip clip = GetClip(_name);
		if (clip == null) {
			return;
		}
		if (_overlap) {
			m_SESource.PlayOneShot(clip, _volume);
		} else {
			m_SESource.clip = clip;
			m_SESource.volume = _volume;
			m_SESource.Play();
		}
	}

	public void ToggleSilent(bool _silent) {
		m_BGMSource.mute = _silent;
		m_SESource.mute = _silent;
	}
}
