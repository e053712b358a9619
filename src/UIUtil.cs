using UnityEngine;
using Privador.UI;

public static class UIUtil
{
    public static void SetPivotAndAnhors(RectTransform rectTransform, Vector2 pivot, Vector2 anchorMin, Vector2 anchorMax)
    {
        rectTransform.pivot = pivot;
        rectTransform.anchorMin = anchorMin;
        rectTransform.anchorMax = anchorMax;
    }

    /// <summary>
    /// The live T of the scene; one that is inactive, and so has not woken yet, is found under the
    /// screen manager. Null when there is none.
    /// </summary>
    public static T FindUI<T>() where T : Component
    {
        T found = Object.FindObjectOfType(typeof(T)) as T;
        if (found == null && UIScreenManager.Instance != null)
        {
            T[] all = UIScreenManager.Instance.GetComponentsInChildren<T>(true);
            if (all.Length > 0)
                found = all[0];
        }
        return found;
    }
}
