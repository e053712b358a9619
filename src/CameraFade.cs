using UnityEngine;
using System.Collections;

/// <summary>
/// A screen fade to or from a colour. StartAlphaFade makes a host object that waits the delay and
/// the fade's duration (nothing is drawn here), calls onComplete and removes itself.
/// </summary>
public class CameraFade : MonoBehaviour
{
	/// <summary>
	/// Fade in (from the colour to clear) or out (from clear to the colour).
	/// </summary>
	public static void StartAlphaFade(Color color, bool isFadeIn, float duration, float delay, System.Action onComplete)
	{
		CameraFade fade = new GameObject("CameraFade").AddComponent<CameraFade>();
		fade.StartCoroutine(fade.Fade(isFadeIn, delay + duration, onComplete));
	}

	IEnumerator Fade(bool isFadeIn, float time, System.Action onComplete)
	{
		yield return new WaitForSeconds(time);
		Debug.Log("Camera fade " + (isFadeIn ? "in" : "out") + " done");

		if (onComplete != null)
			onComplete();
		Destroy(gameObject);
	}
}
