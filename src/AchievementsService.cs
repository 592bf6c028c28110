using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports achievements to the social platform (Google Play). Each achievement is unlocked with
/// progress 100 once its goal is reached, and reported once per start of the service. Manual
/// users have no social account, so nothing is reported for them.
/// </summary>
public class AchievementsService
{
    private static readonly int[] killGoals = { 100, 1000, 10000 };
    private static readonly int[] killStreakGoals = { 10, 25, 50 };
    private static readonly int[] finalBossKillGoals = { 1, 5 };

    public static AchievementsService Instance { get; private set; }

    /// <summary>
    /// The achievement IDs reported so far, in order.
    /// </summary>
    public List<string> Reported = new List<string>();

    private UserInfo userInfo;

    private AchievementsService(UserInfo userInfo)
    {
        this.userInfo = userInfo;
    }

    public static void Init(UserInfo userInfo)
    {
        Instance = new AchievementsService(userInfo);
    }

    public void ReportKills(int kills)
    {
        ReportGoals("kills_", kills, killGoals);
    }

    public void ReportKillStreak(int streak)
    {
        ReportGoals("kill_streak_", streak, killStreakGoals);
    }

    public void ReportPridalixKill()
    {
        Report("pridalix_killed");
    }

    public void ReportSawPridalix()
    {
        Report("pridalix_seen");
    }

    public void ReportCardFound(string cardID)
    {
        Report("card_found");
        Report("card_" + cardID);
    }

    public void ReportItemPickUp(string itemID)
    {
        Report("item_" + itemID);
    }

    /// <summary>
    /// The daily run has its own final boss achievements.
    /// </summary>
    public void ReportFinalBossKills(int kills, GameMode mode)
    {
        ReportGoals(mode == GameMode.DailyRun ? "final_boss_daily_" : "final_boss_", kills, finalBossKillGoals);
    }

    public void ReportBossKill(string bossID)
    {
        Report("boss_" + bossID);
    }

    private void ReportGoals(string prefix, int value, int[] goals)
    {
        for (int i = 0; i < goals.Length; i++)
        {
            if (value >= goals[i])
            {
                Report(prefix + goals[i]);
            }
        }
    }

    private void Report(string achievementID)
    {
        if (userInfo != null && userInfo.Mode == UserInfo.LoginMode.Manual)
        {
            return;
        }
        if (Reported.Contains(achievementID))
        {
            return;
        }
        Reported.Add(achievementID);
        Social.ReportProgress(achievementID, 100.0, delegate (bool success)
        {
            Debug.Log("AchievementsService -> " + achievementID + (success ? " reported" : " not reported"));
        });
    }
}
