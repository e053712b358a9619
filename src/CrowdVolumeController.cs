/*
 * Keeps the crowd audio loop playing unless sound effects are muted, and on request raises its
 * volume for a while. A boost fades to the target over half a second, holds, then fades back to
 * the volume the source had before.
 */
using UnityEngine;
using System.Collections;

public class CrowdVolumeController : MonoBehaviour
{
	AudioSource			_audioSource;
	
	bool				_isVolumeChanging;
	
	private static CrowdVolumeController _instance = null;
	public static CrowdVolumeController Instance { get { return _instance; } }

	void Awake()
	{
		_instance   = this;
	}

	void Start()
	{
		_audioSource	= GetComponent<AudioSource>();
	}
	
	void Update()
	{
		if( _audioSource )
		{
			_audioSource.enabled	= !SingleTon<AudioManager>.Instance.MuteSFX;
			
			if( _audioSource.enabled && !_audioSource.isPlaying )
			{
				_audioSource.Play();	
			}
		}

		if( Input.GetKeyDown( KeyCode.B ) )
		{
			BoostCrowdVol( 0.8f, 2f );
		}
	}

	public void BoostCrowdVol( float to, float waitTime )
	{
		// While a boost runs, further calls are dropped, so a second boost cannot record a
		// mid-fade volume as its base.
		if( !_isVolumeChanging )
		{
			StartCoroutine( BoostCrowdVolume( to, waitTime ) );
		}
	}
	
	IEnumerator BoostCrowdVolume( float to, float waitTime )
	{
		if( !_audioSource || !_audioSource.enabled )
		{
			yield break;
		}
		
		_isVolumeChanging	= true;
		
		float	baseVolume	= _audioSource.volume;
		
		yield return StartCoroutine( ChangeVolume( to, 0.5f ) );
		
		yield return new WaitForSeconds( waitTime );
		
		yield return StartCoroutine( ChangeVolume( baseVolume, 0.5f ) );
		
		_isVolumeChanging	= false;
	}
	
	IEnumerator ChangeVolume( float to, float time )
	{
		float 	t 	= 0f;
		
		while( t < 1f )
		{
			// With time 0.5, t reaches 1 after about half a second. Lerping from the current
			// volume each frame makes the fade ease out, and the final assignment lands it exactly
			// on the target.
			t += Time.deltaTime / time;
			
			_audioSource.volume	= Mathf.Lerp( _audioSource.volume, to, t );
			yield return null;
		}
		
		_audioSource.volume	= to;
	}
}
