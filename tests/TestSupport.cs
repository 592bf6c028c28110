using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TempDataFolder]

/// <summary>Reads what the scene shows, as the host's "show" does.</summary>
static class Scene
{
    public static GameObject Get(string name) { return GameObject.Find(name) ?? EngineHost.FindAny(name); }
    public static string Text(string name) { return Get(name).GetComponent<Text>().text; }
    public static bool Active(string name) { GameObject go = Get(name); return go != null && go.activeInHierarchy; }
    public static int SavedGold { get { return PlayerPrefs.GetInt("gold"); } }
}

/// <summary>Each test keeps the engine's data folder (the cards file, its saves) in a temp folder that it removes.</summary>
[System.AttributeUsage(System.AttributeTargets.Assembly)]
sealed class TempDataFolderAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
    string original;
    public override void Before(MethodInfo test) { original = Application.persistentDataPath; Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName; }
    public override void After(MethodInfo test) { Directory.Delete(Application.persistentDataPath, true); Application.persistentDataPath = original; }
}
