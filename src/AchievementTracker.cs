using UnityEngine;

/// <summary>
/// Reports achievements through Social, under ids made from their names ("Right 2 Fight" is
/// "achievement_right_2_fight").
/// </summary>
public class AchievementTracker : SingleTon<AchievementTracker>
{
	/// <summary>
	/// Progress an incremental achievement gains on each call, out of 100.
	/// </summary>
	public int incrementStep = 10;

	/// <summary>
	/// A plain achievement is reported complete (100). An incremental one gains incrementStep,
	/// kept in the save under its id, and reports the total.
	/// </summary>
	public void TrackAchievement(string name, bool incremental)
	{
		string id = "achievement_" + name.Trim().ToLower().Replace(' ', '_');
		double progress = 100.0;
		if (incremental)
		{
			int total = Mathf.Min(SaveManager.GetInt(id) + incrementStep, 100);
			SaveManager.SetInt(id, total);
			progress = total;
		}
		Social.ReportProgress(id, progress, (bool success) =>
		{
			Debug.Log("Achievement " + name + " (" + id + ") " + progress + "%" + (success ? " reported" : " not reported"));
		});
	}
}
