// Stand-in for the game maker's Google Play Games plugin (sign-in, achievements, leaderboards) over UnityEngine.Social.
using System.Collections;
using UnityEngine;

namespace PrivadorPlugin
{
	public class PrivadorGPGS : MonoBehaviour
	{
		public enum ActionToPerform { None, ShowAchievements, ShowLeaderBoards }

		static PrivadorGPGS _instance;

		public ActionToPerform actionToPerform = ActionToPerform.None;

		public static PrivadorGPGS GetInstance() { return PluginObject.Get(ref _instance); }

		public void Activate()
		{
			if (Social.localUser.authenticated)
			{
				PerformAction();
				return;
			}
			Social.localUser.Authenticate(OnAuthenticated);
		}

		public void SignOut()
		{
			actionToPerform = ActionToPerform.None;
			Social.SignOut();
			Debug.Log("[GPGS] signed out");
		}

		public IEnumerator ShowAchievements() { return Show(ActionToPerform.ShowAchievements); }

		public IEnumerator ShowLeaderBoards() { return Show(ActionToPerform.ShowLeaderBoards); }

		IEnumerator Show(ActionToPerform action)
		{
			actionToPerform = action;
			Activate();
			yield break;
		}

		void OnAuthenticated(bool success)
		{
			Debug.Log(success ? "[GPGS] signed in" : "[GPGS] sign in failed");
			if (success) PerformAction();
			else actionToPerform = ActionToPerform.None;
		}

		void PerformAction()
		{
			ActionToPerform action = actionToPerform;
			actionToPerform = ActionToPerform.None;
			if (action == ActionToPerform.ShowAchievements) Social.ShowAchievementsUI();
			else if (action == ActionToPerform.ShowLeaderBoards) Social.ShowLeaderboardUI();
		}
	}
}
