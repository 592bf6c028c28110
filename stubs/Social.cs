// Stands in for Unity's Social API and the platform behind it (Google Play Games / Game Center):
// nobody is signed in; sign-in, achievement reports and resets answer false a frame later.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>The device's user: not signed in and never able to sign in.</summary>
    public class LocalUser : ILocalUser
    {
        public string userName { get { return ""; } }
        public string id { get { return ""; } }
        public IUserProfile[] friends { get; } = new IUserProfile[0];
        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: Authenticate -> false");
            EngineHost.NextFrame(() => callback?.Invoke(false));
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ResetAllAchievements(Action<bool> callback)
        {
            Debug.Log("Social: ResetAllAchievements -> false");
            EngineHost.NextFrame(() => callback?.Invoke(false));
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.Impl.LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: ReportProgress " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture) + " -> false");
            EngineHost.NextFrame(() => callback?.Invoke(false));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: ShowAchievementsUI (not signed in)");
        }
    }
}
