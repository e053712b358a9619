using UnityEngine;

/// <summary>
/// The in-level music, on the Audio/LevelAudio prefab. It loops the music unless music is muted,
/// through an AudioSource on a child "Music" (the object's own AudioSource is the crowd's).
/// </summary>
public class LevelAudio : MonoBehaviour
{
	public AudioClip music;
	AudioSource musicSource;

	void Start()
	{
		GameObject go = new GameObject("Music");
		go.transform.SetParent(transform);
		musicSource = go.AddComponent<AudioSource>();
		musicSource.clip = music;
		musicSource.loop = true;
	}

	void Update()
	{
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
