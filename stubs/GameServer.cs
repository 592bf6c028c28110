// Stands in for the game's backend server (users, high scores, the daily run's seed, health check):
// kept in memory for the life of the process; Reset() empties it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ServerScore
{
    public int UserId;
    public string Alias;
    public string UserName;
    public int Points;
}

public static class GameServer
{
    private class User
    {
        public int Id;
        public string UserName;
        public string LoginMode;
        public string Alias;
    }

    private static readonly List<User> users = new List<User>();
    private static readonly Dictionary<string, List<ServerScore>> scores = new Dictionary<string, List<ServerScore>>();

    /// <summary>When false the health check fails, as if the server were down.</summary>
    public static bool Online { get; set; } = true;

    /// <summary>No users, no scores, online.</summary>
    public static void Reset()
    {
        users.Clear();
        scores.Clear();
        Online = true;
    }

    public static bool HealthCheck()
    {
        return Online;
    }

    /// <summary>The new user's id (from 1), or -1 when the user name is taken.</summary>
    public static int CreateUser(string userName, string loginMode, string alias)
    {
        if (users.Any(u => u.UserName == userName))
        {
            return -1;
        }
        User user = new User { Id = users.Count + 1, UserName = userName, LoginMode = loginMode, Alias = alias };
        users.Add(user);
        return user.Id;
    }

    /// <summary>
    /// Creates the user and answers in the next frame: whether the server was reached, and the new
    /// user's id, or -1 when the name is taken or the server was not reached.
    /// </summary>
    public static void CreateUser(string userName, string loginMode, string alias, Action<bool, int> callback)
    {
        bool reached = HealthCheck();
        int userId = reached ? CreateUser(userName, loginMode, alias) : -1;
        EngineHost.NextFrame(delegate { callback(reached, userId); });
    }

    /// <summary>The user's id, or -1.</summary>
    public static int FindUser(string userName, string loginMode)
    {
        User user = Find(userName, loginMode);
        return user == null ? -1 : user.Id;
    }

    /// <summary>Today's seed, the same for every user (yyyyMMdd of the local date), or null for an unknown user.</summary>
    public static string GetDailySeed(string userName, string loginMode)
    {
        if (Find(userName, loginMode) == null)
        {
            return null;
        }
        DateTime today = DateTime.Today;
        return (today.Year * 10000 + today.Month * 100 + today.Day).ToString();
    }

    /// <summary>Adds one score in mode "general" or "daily"; unknown users are ignored.</summary>
    public static void AddScore(int userId, int score, string mode)
    {
        User user = users.FirstOrDefault(u => u.Id == userId);
        if (user == null || mode == null)
        {
            return;
        }
        if (!scores.TryGetValue(mode, out List<ServerScore> list))
        {
            list = new List<ServerScore>();
            scores[mode] = list;
        }
        list.Add(new ServerScore { UserId = user.Id, Alias = user.Alias, UserName = user.UserName, Points = score });
    }

    /// <summary>
    /// In the next frame adds the score to the "daily" and the "general" list and answers true, or
    /// false without adding when the server is not reachable or the id is below 1.
    /// </summary>
    public static void AddScore(int userId, int score, Action<bool> callback)
    {
        EngineHost.NextFrame(delegate
        {
            if (userId < 1 || !HealthCheck())
            {
                callback(false);
                return;
            }
            AddScore(userId, score, "daily");
            AddScore(userId, score, "general");
            callback(true);
        });
    }

    /// <summary>One page (from 1) of the mode's scores, highest first; equal scores keep their order.</summary>
    public static List<ServerScore> GetScores(string mode, int page, int pageSize)
    {
        return GetScores(mode, page, pageSize, null);
    }

    /// <summary>
    /// As GetScores, counting only the named users (all when userNames is null), answered in the
    /// next frame: true and the page, or false and an empty list when the server is not reachable.
    /// </summary>
    public static void GetScores(string mode, int page, int pageSize, IList<string> userNames, Action<bool, List<ServerScore>> callback)
    {
        EngineHost.NextFrame(delegate
        {
            if (!HealthCheck())
            {
                callback(false, new List<ServerScore>());
                return;
            }
            callback(true, GetScores(mode, page, pageSize, userNames));
        });
    }

    private static List<ServerScore> GetScores(string mode, int page, int pageSize, IList<string> userNames)
    {
        if (mode == null || page < 1 || pageSize < 1 || !scores.TryGetValue(mode, out List<ServerScore> list))
        {
            return new List<ServerScore>();
        }
        return list
            .Where(s => userNames == null || userNames.Contains(s.UserName))
            .OrderByDescending(s => s.Points)
            .Skip((page - 1) * pageSize)
            .Take(pageSize)
            .Select(s => new ServerScore { UserId = s.UserId, Alias = s.Alias, UserName = s.UserName, Points = s.Points })
            .ToList();
    }

    private static User Find(string userName, string loginMode)
    {
        return users.FirstOrDefault(u => u.UserName == userName && u.LoginMode == loginMode);
    }
}
