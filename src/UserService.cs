using System;
using UnityEngine;

/// <summary>
/// Users on the game's server. The server answers later, so SaveUserInfo calls back in the next
/// frame. Saving the user on this device is the caller's part.
/// </summary>
public class UserService
{
    private static UserService instance;
    public static UserService Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UserService();
            }
            return instance;
        }
    }

    /// <summary>
    /// True while no user name was ever saved on this device.
    /// </summary>
    public bool IsNewUser()
    {
        return string.IsNullOrEmpty(PlayerPrefs.GetString("UserNameV1"));
    }

    /// <summary>
    /// Creates the user on the server. The callback gets the new user ID and NoError, or -1 and
    /// UserExists when that name is taken, or NoConnection when the server is not reachable.
    /// </summary>
    public void SaveUserInfo(string userName, UserInfo.LoginMode mode, string alias, Action<int, BackendService.ErrorType> callback)
    {
        GameServer.CreateUser(userName, mode == null ? null : mode.ToString(), alias, delegate (bool reached, int userID)
        {
            BackendService.ErrorType error;
            if (!reached)
            {
                error = BackendService.ErrorType.NoConnection;
            }
            else
            {
                error = userID < 1 ? BackendService.ErrorType.UserExists : BackendService.ErrorType.NoError;
            }
            Debug.Log("UserService -> SaveUserInfo " + userName + ": " + error);
            callback(userID, error);
        });
    }

    /// <summary>
    /// Today's seed for the daily run, or null when the server is not reachable or does not know
    /// the user.
    /// </summary>
    public string GetDailySeed(string userName, string loginMode)
    {
        if (!GameServer.HealthCheck())
        {
            return null;
        }
        return GameServer.GetDailySeed(userName, loginMode);
    }
}
