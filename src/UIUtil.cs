using UnityEngine;
using Privador.UI;

public static class UIUtil
{
    public static void SetPivotAndAnchors(RectTransform rectTransform, Vector2 pivot, Vector2 anchorMin, Vector2 anchorMax)
    {
        rectTransform.pivot = pivot;
        rectTransform.anchorMin = anchorMin;
        rectTransform.anchorMax = anchorMax;
    }

    /// <summary>
    /// The cached T while it lives, else the T under the screen manager, found even when it is
    /// inactive and so has not woken yet.
    /// </summary>
    public static T FindUI<T>(ref T cached) where T : Component
    {
        if (cached == null)
            cached = UIScreenManager.Instance.GetComponentInChildren<T>(true);
        return cached;
    }
}
