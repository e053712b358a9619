// Stand-in of the Unity engine (UnityEngine.Social, UnityEngine.SocialPlatforms) for running the game's scripts outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>A local user that signs in when asked; reports count while signed in, are kept in Reported and shown by the UIs as log lines.</summary>
	public static class Social
	{
		/// <summary>Stand-in: what was reported, in order: "achievement ID PROGRESS" / "leaderboard ID SCORE".</summary>
		public static readonly List<string> Reported = new List<string>();
		public static ISocialPlatform Active { get; private set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("achievement " + achievementID + " " + progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Report("leaderboard " + board + " " + score, callback); }
		public static void ShowAchievementsUI() { Show("achievement", "Achievements UI:"); }
		public static void ShowLeaderboardUI() { Show("leaderboard", "Leaderboards UI:"); }
		/// <summary>Stand-in: signs the local user out.</summary>
		public static void SignOut() { Active = new Local(); }
		internal static void Clear() { Reported.Clear(); SignOut(); }

		static void Report(string line, Action<bool> callback)
		{
			bool ok = localUser.authenticated;
			if (ok) Reported.Add(line);
			if (callback != null) callback(ok);
		}

		static void Show(string kind, string title)
		{
			List<string> lines = Reported.Where(l => l.StartsWith(kind + " ")).Select(l => "  " + l.Substring(kind.Length + 1)).ToList();
			Debug.Log(title);
			foreach (string l in lines.Count > 0 ? lines : new List<string> { "  (nothing reported)" }) Debug.Log(l);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
	public interface ISocialPlatform { ILocalUser localUser { get; } }

	/// <summary>The local platform and its user.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
	}
}
