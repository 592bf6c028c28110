using UnityEngine;

/// <summary>
/// General values the services share. The fields hold them from the start, so a service used
/// before Init (the game scene started on its own) still works.
/// </summary>
public static class GeneralConfig
{
    /// <summary>Rows per high score page asked from the server.</summary>
    public static int HighScorePageSize = 20;
    /// <summary>The rate-app popup is due on every n-th app open.</summary>
    public static int RateAppEveryOpens = 5;

    public static void Init()
    {
        Debug.Log("GeneralConfig -> Init");
    }
}
