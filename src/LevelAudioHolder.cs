using UnityEngine;

/// <summary>
/// The clips of the level, set in the inspector: the button click and the hit sounds, one of which
/// is picked at random for each punch or kick.
/// </summary>
public class LevelAudioHolder : SingleTon<LevelAudioHolder>
{
	public AudioClip buttonClick;
	public AudioClip[] punchSFX;
	public AudioClip[] kickSFX;

	public AudioClip GetPunchSFX()
	{
		return PickRandom(punchSFX);
	}

	public AudioClip GetKickSFX()
	{
		return PickRandom(kickSFX);
	}

	private AudioClip PickRandom(AudioClip[] clips)
	{
		return clips[Random.Range(0, clips.Length)];
	}
}
