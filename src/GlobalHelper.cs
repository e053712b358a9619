using System.Collections.Generic;
using UnityEngine;

public static class GlobalHelper
{
	/// <summary>
	/// Depth-first search of the descendants for the first object with this name. Inactive objects
	/// are searched only when includeInactive is true. Returns null when none is found.
	/// </summary>
	public static GameObject FindChildGameObject(this Transform parent, string name, bool includeInactive = false)
	{
		foreach (Transform child in parent)
		{
			if (!includeInactive && !child.gameObject.activeSelf)
				continue;
			if (child.name == name)
				return child.gameObject;
			GameObject found = FindChildGameObject(child, name, includeInactive);
			if (found != null)
				return found;
		}
		return null;
	}

	public static T GetOrAddComponent<T>(this Component component) where T : Component
	{
		T existing = component.GetComponent<T>();
		return existing != null ? existing : component.gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates).
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}
}
