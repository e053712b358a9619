using UnityEngine;

/// <summary>
/// One live component of type T. Instance returns the live one, found in the loaded objects, or
/// else a new GameObject carrying T. DoNotDestroyOnLoad keeps that object across level loads.
/// </summary>
public class SingleTon<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	private static bool _doNotDestroyOnLoad;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				if (_doNotDestroyOnLoad)
				{
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	public static bool DoNotDestroyOnLoad
	{
		get { return _doNotDestroyOnLoad; }
		set
		{
			_doNotDestroyOnLoad = value;
			if (value)
			{
				DontDestroyOnLoad(Instance.gameObject);
			}
		}
	}
}
