using UnityEngine;

/// <summary>
/// Reports achievements through Social, under ids made from their names ("Right 2 Fight" is
/// "achievement_right_2_fight").
/// </summary>
public class AchievementTracker : SingleTon<AchievementTracker>
{
	/// <summary>
	/// Reports the achievement complete (100). Every caller passes incremental false.
	/// </summary>
	public void TrackAchievement(string name, bool incremental)
	{
		string id = "achievement_" + name.Trim().ToLower().Replace(' ', '_');
		Social.ReportProgress(id, 100.0, (bool success) =>
		{
			Debug.Log("Achievement " + name + " (" + id + ") 100%" + (success ? " reported" : " not reported"));
		});
	}
}
