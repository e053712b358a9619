using UnityEngine;

/// <summary>
/// The in-level music, on the Audio/LevelAudio prefab. It loops the music unless music is muted,
/// through musicSource, or through an AudioSource on a child "Music" made when none is set (the
/// object's own AudioSource is the crowd's).
/// </summary>
public class LevelAudio : MonoBehaviour
{
	public AudioClip music;
	public AudioSource musicSource;

	void Start()
	{
		if (musicSource == null)
		{
			GameObject go = new GameObject("Music");
			go.transform.SetParent(transform);
			musicSource = go.AddComponent<AudioSource>();
		}
		if (music != null)
			musicSource.clip = music;
		musicSource.loop = true;
	}

	void Update()
	{
		if (musicSource == null || musicSource.clip == null)
			return;
		bool canPlay = !SingleTon<AudioManager>.Instance.MuteMusic;
		if (canPlay && !musicSource.isPlaying)
		{
			musicSource.Play();
			Debug.Log("Level music playing: " + musicSource.clip.name);
		}
		else if (!canPlay && musicSource.isPlaying)
		{
			musicSource.Stop();
		}
	}
}
