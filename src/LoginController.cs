using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Logs the player in at the menu's start. The social sign-in (Google Play) is tried first; when
/// it fails, a manual user saved on this device logs in; with neither, the player is asked for a
/// name when he first starts a daily run. The user is kept in PlayerPrefs under UserIDV1,
/// UserNameV1, LoginMode and Alias.
/// </summary>
public class LoginController : MonoBehaviour
{
    /// <summary>
    /// The user saved on this device. Nobody saved gives ID 0, an empty name and Mode null.
    /// IsOnline is false until a health check says otherwise.
    /// </summary>
    public UserInfo LoadUserPrefs()
    {
        return new UserInfo(
            PlayerPrefs.GetInt("UserIDV1"),
            PlayerPrefs.GetString("UserNameV1"),
            UserInfo.LoginMode.GetByString(PlayerPrefs.GetString("LoginMode")),
            PlayerPrefs.GetString("Alias"),
            false);
    }

    /// <summary>
    /// Checks the server, then tries the social sign-in (only while the Google Play setting is
    /// on). Exactly one of the first six callbacks is called, then friendsLoaded.
    /// </summary>
    public IEnumerator DoLogin(Action socialRegisterFailed, Action socialRegisterSuccess, Action socialLoginFailed, Action socialLoginSuccess, Action manualLoginFailed, Action manualLoginSuccess, Action friendsLoaded)
    {
        if (ApplicationModel.UserInfo == null)
        {
            ApplicationModel.UserInfo = LoadUserPrefs();
        }
        yield return DoHealthCheck(delegate (bool success) { ApplicationModel.UserInfo.IsOnline = success; });
        bool online = ApplicationModel.UserInfo.IsOnline;

        bool socialSignedIn = Social.localUser.authenticated;
        if (!socialSignedIn && ApplicationModel.Settings.GooglePlay)
        {
            bool answered = false;
            Social.localUser.Authenticate(delegate (bool success)
            {
                socialSignedIn = success;
                answered = true;
            });
            while (!answered)
            {
                yield return null;
            }
        }

        UserInfo saved = LoadUserPrefs();
        if (socialSignedIn)
        {
            string userName = Social.localUser.id;
            string alias = Social.localUser.userName;
            bool known = saved.Mode == UserInfo.LoginMode.GooglePlay && saved.UserName == userName;
            bool success = false;
            if (online)
            {
                yield return RegisterUser(userName, UserInfo.LoginMode.GooglePlay, alias, delegate (bool done) { success = done; });
            }
            if (!success)
            {
                // Without the server a social user plays with what this device knows of him.
                ApplicationModel.UserInfo = known ? saved : new UserInfo(-1, userName, UserInfo.LoginMode.GooglePlay, alias, false);
                ApplicationModel.UserInfo.IsOnline = online;
            }
            if (known)
            {
                if (success) socialLoginSuccess(); else socialLoginFailed();
            }
            else
            {
                if (success) socialRegisterSuccess(); else socialRegisterFailed();
            }
        }
        else if (saved.Mode == UserInfo.LoginMode.Manual && !string.IsNullOrEmpty(saved.UserName))
        {
            bool success = false;
            if (online)
            {
                yield return RegisterUser(saved.UserName, UserInfo.LoginMode.Manual, saved.Alias, delegate (bool done) { success = done; });
            }
            if (success)
            {
                manualLoginSuccess();
            }
            else
            {
                ApplicationModel.UserInfo = saved;
                ApplicationModel.UserInfo.IsOnline = online;
                manualLoginFailed();
            }
        }
        else if (saved.Mode == UserInfo.LoginMode.GooglePlay && !string.IsNullOrEmpty(saved.UserName))
        {
            // A social user whose sign-in failed keeps his saved user on this device.
            ApplicationModel.UserInfo = saved;
            ApplicationModel.UserInfo.IsOnline = online;
            socialLoginFailed();
        }
        else
        {
            socialRegisterFailed();
        }

        friendsLoaded();
    }

    /// <summary>
    /// Asks the game's server whether it is reachable; the answer comes in the next frame.
    /// </summary>
    public IEnumerator DoHealthCheck(Action<bool> callback)
    {
        yield return null;
        bool success = GameServer.HealthCheck();
        Debug.Log("LoginController -> health check " + (success ? "online" : "offline"));
        callback(success);
    }

    /// <summary>
    /// Opens the achievements when signed in; otherwise tries to sign in, and shows them once
    /// that succeeds.
    /// </summary>
    public void HandleShowAchievements(Action success, Action failed, Action friendsLoaded)
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
            return;
        }
        Social.localUser.Authenticate(delegate (bool signedIn)
        {
            if (signedIn)
            {
                StartCoroutine(SocialSwitch(success, failed, friendsLoaded));
            }
            else
            {
                failed();
            }
        });
    }

    /// <summary>
    /// A player who signed in from the achievements button becomes that social user.
    /// </summary>
    private IEnumerator SocialSwitch(Action success, Action failed, Action friendsLoaded)
    {
        bool registered = false;
        yield return RegisterUser(Social.localUser.id, UserInfo.LoginMode.GooglePlay, Social.localUser.userName, delegate (bool done) { registered = done; });
        if (registered)
        {
            success();
            Social.ShowAchievementsUI();
        }
        else
        {
            failed();
        }
        friendsLoaded();
    }

    /// <summary>
    /// Logs in the server's user of that name, creating him when the server does not know him,
    /// and saves him as this device's user.
    /// </summary>
    private IEnumerator RegisterUser(string userName, UserInfo.LoginMode mode, string alias, Action<bool> callback)
    {
        int userID = GameServer.HealthCheck() ? GameServer.FindUser(userName, mode.ToString()) : -1;
        if (userID < 1)
        {
            bool answered = false;
            UserService.Instance.SaveUserInfo(userName, mode, alias, delegate (int id, BackendService.ErrorType error)
            {
                userID = error == BackendService.ErrorType.NoError ? id : -1;
                answered = true;
            });
            while (!answered)
            {
                yield return null;
            }
        }

        if (userID < 1)
        {
            callback(false);
            yield break;
        }
        PlayerPrefs.SetInt("UserIDV1", userID);
        PlayerPrefs.SetString("UserNameV1", userName);
        PlayerPrefs.SetString("LoginMode", mode.ToString());
        PlayerPrefs.SetString("Alias", alias);
        ApplicationModel.UserInfo = new UserInfo(userID, userName, mode, alias, true);
        callback(true);
    }
}
