using UnityEngine;

/// <summary>
/// Reports scores through Social, to leaderboards with ids made from their names ("ArcadeWins" is
/// "leaderboard_arcadewins").
/// </summary>
public class LeaderboardTracker : SingleTon<LeaderboardTracker>
{
	public void TrackLeaderBoard(string name, long value)
	{
		string id = "leaderboard_" + name.Trim().ToLower().Replace(' ', '_');
		Social.ReportScore(value, id, (bool success) =>
		{
			Debug.Log("Leaderboard " + name + " (" + id + ") " + value + (success ? " reported" : " not reported"));
		});
	}
}
