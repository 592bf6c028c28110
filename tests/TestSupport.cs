using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reads what the scene shows, as the host's "show" does.</summary>
static class Scene
{
    public static GameObject Get(string name) { return GameObject.Find(name) ?? EngineHost.FindAny(name); }
    public static string Text(string name) { return Get(name).GetComponent<Text>().text; }
    public static bool Active(string name) { GameObject go = Get(name); return go != null && go.activeInHierarchy; }
    public static int SavedGold { get { return PlayerPrefs.GetInt("gold"); } }
}
