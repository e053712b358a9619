using UnityEngine;

/// <summary>
/// Plays clips through an AudioSource on the transform they are played at, unless music or sound
/// effects are muted. The mute settings are saved ("MuteMusic", "MuteSFX") and read back on
/// waking.
/// </summary>
public class AudioManager : SingleTon<AudioManager>
{
	private bool _muteMusic;
	private bool _muteSFX;

	void Awake()
	{
		_muteMusic = SaveManager.GetBool("MuteMusic");
		_muteSFX = SaveManager.GetBool("MuteSFX");
	}

	public bool MuteMusic
	{
		get { return _muteMusic; }
		set
		{
			_muteMusic = value;
			SaveManager.SetBool("MuteMusic", value);
		}
	}

	public bool MuteSFX
	{
		get { return _muteSFX; }
		set
		{
			_muteSFX = value;
			SaveManager.SetBool("MuteSFX", value);
		}
	}

	/// <summary>
	/// Plays the clip on the AudioSource of at (added when missing).
	/// </summary>
	public void Play(AudioClip clip, Transform at, bool isSFX = true)
	{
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
		AudioSource source = at.GetComponent<AudioSource>();
		if (source != null && source.clip == clip)
			source.Stop();
	}
}
