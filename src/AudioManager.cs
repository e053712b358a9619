using UnityEngine;

/// <summary>
/// Plays clips through an AudioSource on the transform they are played at, unless music or sound
/// effects are muted. The mute settings are saved ("MuteMusic", "MuteSFX") and read back on first
/// use.
/// </summary>
public class AudioManager : SingleTon<AudioManager>
{
	private bool _isLoaded;
	private bool _muteMusic;
	private bool _muteSFX;

	public bool MuteMusic
	{
		get { Load(); return _muteMusic; }
		set
		{
			Load();
			_muteMusic = value;
			SaveManager.SetBool("MuteMusic", value);
		}
	}

	public bool MuteSFX
	{
		get { Load(); return _muteSFX; }
		set
		{
			Load();
			_muteSFX = value;
			SaveManager.SetBool("MuteSFX", value);
		}
	}

	/// <summary>
	/// Plays the clip on the AudioSource of at (added when missing). A missing clip plays nothing.
	/// </summary>
	public void Play(AudioClip clip, Transform at, bool isSFX = true)
	{
		if (clip == null || at == null)
			return;
		if (isSFX ? MuteSFX : MuteMusic)
			return;
		AudioSource source = at.GetOrAddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
	}

	/// <summary>
	/// Stops the AudioSource of at when it holds this clip.
	/// </summary>
	public void StopAudioClip(AudioClip clip, Transform at)
	{
		if (at == null)
			return;
		AudioSource source = at.GetComponent<AudioSource>();
		if (source != null && source.clip == clip)
			source.Stop();
	}

	private void Load()
	{
		if (_isLoaded)
			return;
		_muteMusic = SaveManager.GetBool("MuteMusic");
		_muteSFX = SaveManager.GetBool("MuteSFX");
		_isLoaded = true;
	}
}
