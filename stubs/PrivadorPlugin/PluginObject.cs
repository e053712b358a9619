// Stand-in helper for the game maker's plugin services: each service is a MonoBehaviour made on first use
// and kept across loads (DontDestroyOnLoad).
using UnityEngine;

namespace PrivadorPlugin
{
	internal static class PluginObject
	{
		internal static T Get<T>(ref T instance) where T : MonoBehaviour
		{
			if (!instance)
			{
				instance = Object.FindObjectOfType(typeof(T)) as T;
				if (!instance) instance = new GameObject(typeof(T).Name).AddComponent<T>();
				Object.DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
