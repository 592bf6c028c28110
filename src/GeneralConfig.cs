using UnityEngine;

/// <summary>
/// General values the services share. The fields hold their defaults from the start, so a
/// service used before Init (the game scene started on its own) still works.
/// </summary>
public static class GeneralConfig
{
    /// <summary>Rows per high score page asked from the server.</summary>
    public static int HighScorePageSize = 20;
    /// <summary>The rate-app popup is due on every n-th app open.</summary>
    public static int RateAppEveryOpens = 5;
    /// <summary>How many local scores are kept.</summary>
    public static int MaxLocalScores = 20;

    public static bool IsInitialized { get; private set; }

    public static void Init()
    {
        HighScorePageSize = 20;
        RateAppEveryOpens = 5;
        MaxLocalScores = 20;
        IsInitialized = true;
        Debug.Log("GeneralConfig -> Init");
    }
}
