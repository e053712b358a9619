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

	/// <summary>
	/// Returns null when there is no clip to pick.
	/// </summary>
	private AudioClip PickRandom(AudioClip[] clips)
	{
		if (clips == null || clips.Length == 0)
			return null;
		return clips[Random.Range(0, clips.Length)];
	}
}
