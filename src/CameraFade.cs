using UnityEngine;
using System.Collections;

/// <summary>
/// A screen fade to or from a colour. StartAlphaFade makes a host object that waits the delay,
/// runs the fade over the duration, calls onComplete and removes itself.
/// </summary>
public class CameraFade : MonoBehaviour
{
	#region PublicVars
	public Color fadeColor = Color.black;
	/// <summary>Alpha of the fade colour over the screen: 1 fully covered, 0 clear.</summary>
	public float alpha;
	public bool isFadeIn;
	#endregion

	System.Action _onComplete;

	/// <summary>
	/// Fade in (from the colour to clear) or out (from clear to the colour).
	/// </summary>
	public static CameraFade StartAlphaFade(Color color, bool isFadeIn, float duration, float delay, System.Action onComplete)
	{
		CameraFade fade = new GameObject("CameraFade").AddComponent<CameraFade>();
		fade.fadeColor = color;
		fade.isFadeIn = isFadeIn;
		fade.alpha = isFadeIn ? 1f : 0f;
		fade._onComplete = onComplete;
		fade.StartCoroutine(fade.Fade(duration, delay));
		return fade;
	}

	IEnumerator Fade(float duration, float delay)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);

		float t = 0f;
		while (t < duration)
		{
			t += Time.deltaTime;
			float k = Mathf.Clamp01(t / duration);
			alpha = isFadeIn ? 1f - k : k;
			yield return null;
		}
		alpha = isFadeIn ? 0f : 1f;
		Debug.Log("Camera fade " + (isFadeIn ? "in" : "out") + " done");

		if (_onComplete != null)
			_onComplete();
		Destroy(gameObject);
	}
}
