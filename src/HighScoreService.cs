using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// High scores: the local ones in PlayerPrefs, the "general" and "daily" lists on the game's
/// server. Server answers come in the next frame; success is false when the server is not
/// reachable.
/// </summary>
public class HighScoreService
{
    private const string LocalScoresKey = "LocalHighScores";

    private static HighScoreService instance;
    public static HighScoreService Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HighScoreService();
            }
            return instance;
        }
    }

    /// <summary>
    /// Adds the score to the local ones, a comma list under one key.
    /// </summary>
    public void AddLocalScore(int score)
    {
        List<int> scores = GetLocalHighScores();
        scores.Add(score);
        PlayerPrefs.SetString(LocalScoresKey, string.Join(",", scores));
    }

    public List<int> GetLocalHighScores()
    {
        List<int> scores = new List<int>();
        string saved = PlayerPrefs.GetString(LocalScoresKey);
        if (string.IsNullOrEmpty(saved))
        {
            return scores;
        }
        string[] parts = saved.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            int score;
            if (int.TryParse(parts[i], out score))
            {
                scores.Add(score);
            }
        }
        return scores;
    }

    /// <summary>
    /// One page (from 1) of the list named by mode ("general" or "daily"), highest first. A page
    /// past the end comes back empty.
    /// </summary>
    public void GetHighScore(string mode, int page, Action<bool, List<ScoreData>> callback)
    {
        GameServer.GetScores(mode, page, GeneralConfig.HighScorePageSize, null, delegate (bool success, List<ServerScore> scores)
        {
            callback(success, ToScoreData(scores));
        });
    }

    /// <summary>
    /// Like GetHighScore, but only the player and his friends. Social users are stored on the
    /// server under their social ID, which is the friend's id.
    /// </summary>
    public void GetFriendsHighScore(string userName, UserInfo.LoginMode loginMode, IUserProfile[] friends, string mode, int page, Action<bool, List<ScoreData>> callback)
    {
        List<string> userNames = new List<string>();
        if (!string.IsNullOrEmpty(userName))
        {
            userNames.Add(userName);
        }
        if (friends != null)
        {
            for (int i = 0; i < friends.Length; i++)
            {
                userNames.Add(friends[i].id);
            }
        }
        GameServer.GetScores(mode, page, GeneralConfig.HighScorePageSize, userNames, delegate (bool success, List<ServerScore> scores)
        {
            callback(success, ToScoreData(scores));
        });
    }

    /// <summary>
    /// Submits a run's score to the daily and the general list. Fails without a server user.
    /// </summary>
    public void AddScore(int userId, int score, Action<bool> callback)
    {
        GameServer.AddScore(userId, score, delegate (bool success)
        {
            if (!success)
            {
                Debug.Log("HighScoreService -> AddScore failed for user " + userId);
            }
            callback(success);
        });
    }

    private static List<ScoreData> ToScoreData(List<ServerScore> scores)
    {
        List<ScoreData> result = new List<ScoreData>();
        for (int i = 0; i < scores.Count; i++)
        {
            result.Add(new ScoreData { UserID = scores[i].UserId, Alias = scores[i].Alias ?? "", Points = scores[i].Points });
        }
        return result;
    }
}
