using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Does what Unity's scene file does for the scripts: every public field left empty gets a placeholder of its type, a child
/// named after the field (an array gets one child per element), so the scripts find what they use. Prefab fields get
/// objects under an inactive "Prefabs" root, which the scene never runs.
/// </summary>
public static class Inspector
{
    public const int ArrayLength = 7;
    static GameObject prefabs;

    public static void BeginScene()
    {
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static GameObject Prefab(string name) { var go = new GameObject(name); go.transform.SetParent(prefabs.transform, false); return go; }

    /// <summary>Adds a script and fills its empty fields; names in `inactive` start hidden, as the scene has them.</summary>
    public static T Script<T>(GameObject go, params string[] inactive) where T : Component
    {
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        Fill(c, new HashSet<string>(inactive));
        return c;
    }

    /// <summary>Scene singletons are never made as placeholders; the host places them once.</summary>
    static readonly HashSet<string> singletons = new HashSet<string> { "MenuScreenController", "GameController", "HeroController" };

    public static void Fill(Component c, HashSet<string> inactive = null)
    {
        inactive = inactive ?? new HashSet<string>();
        for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(c) != null && !(f.GetValue(c) is Array a && a.Length == 0)) continue;
                bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || f.Name == "windows" || f.Name == "_shield";
                Transform parent = prefab ? prefabs.transform : c.transform;
                if (f.FieldType.IsArray)
                {
                    Type e = f.FieldType.GetElementType();
                    Array arr = Array.CreateInstance(e, ArrayLength);
                    for (int i = 0; i < ArrayLength; i++) arr.SetValue(Make(e, f.Name + "_" + i, parent, inactive.Contains(f.Name)), i);
                    if (arr.GetValue(0) != null) f.SetValue(c, arr);
                }
                else
                {
                    object v = Make(f.FieldType, f.Name, parent, inactive.Contains(f.Name));
                    if (v != null) f.SetValue(c, v);
                }
            }
    }

    static object Make(Type type, string name, Transform parent, bool inactive)
    {
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(AudioMixerGroup)) return new AudioMixerGroup { name = name };
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) || singletons.Contains(type.Name)) return null;
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        if (inactive) go.SetActive(false);
        if (type == typeof(GameObject)) return go;
        if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
        Component c = go.AddComponent(type);
        FieldInfo key = type.GetField("key");
        if (key != null && key.FieldType == typeof(string) && key.GetValue(c) == null) key.SetValue(c, "menu." + name);
        if (type.Assembly != typeof(GameObject).Assembly) Fill(c);
        return c;
    }
}
