// Stands in for the NoodleNews "more games" SDK: hands the request on to the Android activity's
// "MoreGames" call, as AndroidManager.MoreGame does.
using UnityEngine;

public static class NoodleNews
{
    public static void OpenMoreGames()
    {
        new AndroidJavaClass("com.unity3d.player.UnityPlayer")
            .GetStatic<AndroidJavaObject>("currentActivity")
            .Call("MoreGames");
    }
}
