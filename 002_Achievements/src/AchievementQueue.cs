/*
 * Sends achievement progress to the Unity Social platform. ReportProgress returns at once unless
 * the local user is authenticated, turns the enum value into a platform id string, wraps it in a
 * report and passes it to Social.ReportProgress. Both the request and the later callback result
 * are logged.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using Achievements;

public class AchievementQueue
{
	private class AchievementReport
	{
		public string Id;
		public double Progress;

		/// <summary>
		/// Progress below 100 is raised by 0.0001, so 99 is sent as 99.0001, while 100 or more is
		/// sent unchanged.
		/// </summary>
		public AchievementReport(string id, double progress)
		{
			Id = id;
			Progress = progress;
			if (Progress < 100) // bug in Play services, incomplete achievements at exactly 100% are registered as complete
				Progress += 0.0001;
		}
	}

	private static List<AchievementReport> queue = new List<AchievementReport>();

#pragma warning disable 114

	public static void ReportProgress(Achievements.AchievementData.ID idEnum, double progress)
	{
		if (!Social.localUser.authenticated)
			return;

		// Enum values without a case below keep their enum name as the id.
		string id = idEnum.ToString();
		switch (idEnum)
		{
			case Achievements.AchievementData.ID.First100Steps: id = "ACHIEVEMENT_ID_FIRST_100_STEPS"; break;
			case Achievements.AchievementData.ID.First500Steps: id = "ACHIEVEMENT_ID_FIRST_500_STEPS"; break;
			case Achievements.AchievementData.ID.First1000Steps: id = "ACHIEVEMENT_ID_FIRST_1000_STEPS"; break;
			case Achievements.AchievementData.ID.PowerupStreak: id = "ACHIEVEMENT_ID_POWERUP_STREAK"; break;
			case Achievements.AchievementData.ID.PowerupStreak2: id = "ACHIEVEMENT_ID_POWERUP_STREAK_2"; break;
			case Achievements.AchievementData.ID.PowerupKing: id = "ACHIEVEMENT_ID_POWERUP_KING"; break;
		}

		AchievementReport report = new AchievementReport(id, progress);

		Debug.Log("Achievement Report: " + report.Id + " progress: " + report.Progress);

		// The callback runs after the platform answers and reads the captured report.
		Social.ReportProgress(report.Id, report.Progress, (bool success) =>
        {
            Debug.Log("Achievement " + report.Id + " progress: " +
                    report.Progress + " logged to social, success: " + success);
        });
	}
}
