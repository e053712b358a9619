/*
 * Dims or restores the icon by setting alpha to 1 when highlighted and to 120/255 otherwise. The
 * alpha is applied to this Image and to every Image and Text beneath it, inactive ones included.
 */
using UnityEngine;

public class DailyRewardIcon : MonoBehaviour
{
	public Sprite off;
	public Sprite normal;
	
	public void HighLight(bool val)
	{
		Color color = GetComponent<UnityEngine.UI.Image>().color;
		color.a = val ? 1.0f : 120f / 255f;
		GetComponent<UnityEngine.UI.Image>().color = color;

		// GetComponentsInChildren also returns this object's own Image, so that Image is set again
		// here with the same alpha.
		var images = new System.Collections.Generic.List<UnityEngine.UI.Image>(GetComponentsInChildren<UnityEngine.UI.Image>(true));

		for(int Index = 0; Index < images.Count; Index++)
		{
			Color childColor = images[Index].color;
			childColor.a = val ? 1.0f : 120f / 255f;
			images[Index].color = childColor;
		}

		var texts = new System.Collections.Generic.List<UnityEngine.UI.Text>(GetComponentsInChildren<UnityEngine.UI.Text>(true));

		for(int Index = 0; Index < texts.Count; Index++)
		{
			Color childColor = texts[Index].color;
			childColor.a = val ? 1.0f : 120f / 255f;
			texts[Index].color = childColor;
		}
	}
}
