/// <summary>
/// The player as the menu and the services know him. UserID -1 means no user on the server.
/// </summary>
public class UserInfo
{
    public UserInfo(int userID, string userName, LoginMode mode, string alias, bool isOnline)
    {
        UserID = userID;
        UserName = userName;
        Mode = mode;
        Alias = alias;
        IsOnline = isOnline;
    }

    public int UserID { get; set; }
    public string UserName { get; set; }
    /// <summary>null when nobody ever logged in on this device.</summary>
    public LoginMode Mode { get; set; }
    /// <summary>The name shown in the high score lists.</summary>
    public string Alias { get; set; }
    public bool IsOnline { get; set; }

    /// <summary>
    /// How the user logged in. A class rather than an enum, so "no mode" can be null. The name is
    /// what PlayerPrefs and the server store.
    /// </summary>
    public class LoginMode
    {
        public static readonly LoginMode Manual = new LoginMode("Manual");
        public static readonly LoginMode GooglePlay = new LoginMode("GooglePlay");

        private static readonly LoginMode[] all = { Manual, GooglePlay };

        private readonly string name;

        private LoginMode(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// The mode with that name, or null for an unknown or empty name.
        /// </summary>
        public static LoginMode GetByString(string name)
        {
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].name == name)
                {
                    return all[i];
                }
            }
            return null;
        }
    }
}
