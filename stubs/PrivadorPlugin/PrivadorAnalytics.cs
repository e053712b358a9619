// Stand-in for the game maker's analytics plugin: logs each event.
using UnityEngine;

namespace PrivadorPlugin
{
	public class PrivadorAnalytics : MonoBehaviour
	{
		static PrivadorAnalytics _instance;

		public static PrivadorAnalytics GetInstance() { return PluginObject.Get(ref _instance); }

		public void LogEvent(string eventName) { Debug.Log("[Analytics] " + eventName); }
	}
}
