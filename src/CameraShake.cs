using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: a random offset of up to amount each frame for duration
/// seconds, then back to where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
	float _amount;
	float _timeLeft;
	Vector3 _offset = Vector3.zero;

	public void Shake(float amount, float duration)
	{
		_amount = Mathf.Max(_amount, amount);
		_timeLeft = Mathf.Max(_timeLeft, duration);
	}

	void LateUpdate()
	{
		// Take back last frame's offset before adding the next one.
		transform.localPosition -= _offset;
		_offset = Vector3.zero;
		if (_timeLeft <= 0f)
			return;

		_timeLeft -= Time.deltaTime;
		if (_timeLeft > 0f)
		{
			_offset = new Vector3(Random.Range(-_amount, _amount), Random.Range(-_amount, _amount), 0f);
			transform.localPosition += _offset;
		}
		else
		{
			_amount = 0f;
		}
	}
}
