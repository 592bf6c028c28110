using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Unity's part, and no more: loads scene 0 (and whatever scene the game asks for), runs the frames and turns typed
/// lines into what a player does. The tests drive the same host.</summary>
public static class Host
{
    /// <summary>A fresh process: the given save file (none: an empty save), scene 0 loaded and its first frame run.</summary>
    public static void Start(string prefsFile = null, string logFile = null)
    {
        EngineHost.Reset();
        ResetGameStatics();
        Debug.LogFile = logFile;
        PlayerPrefs.FilePath = prefsFile;
        AndroidActivity.Reset();
        EngineHost.SceneBuilder = index => { if (index == 0) MenuScene.Build(); else GameScene.Build(); };
        EngineHost.LoadScene(0);
        EngineHost.Step();
    }

    /// <summary>The game's static state lives as long as the process; a test that starts again starts a new process.</summary>
    static void ResetGameStatics()
    {
        StaticState.Reset(typeof(MenuScreenController).Assembly);
        GameServer.Reset();
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
    }

    /// <summary>A button press: Unity's onClick calls the method on the object.</summary>
    public static void Send(string objectName, string method, string arg = null)
    {
        GameObject go = Find(objectName);
        if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
        EngineHost.Step();
    }

    /// <summary>Types into an input field, or sets a slider, scrollbar or toggle.</summary>
    public static void Set(string objectName, string value)
    {
        GameObject go = Find(objectName);
        InputField input = go.GetComponent<InputField>();
        Slider slider = go.GetComponent<Slider>();
        Toggle toggle = go.GetComponent<Toggle>();
        Scrollbar scrollbar = go.GetComponent<Scrollbar>();
        if (input != null) input.text = value;
        else if (slider != null) slider.value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        else if (scrollbar != null) scrollbar.value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        else if (toggle != null) toggle.isOn = value == "on" || value == "true";
        else throw new ArgumentException(objectName + " takes no value");
        EngineHost.Step();
    }

    public static void Key(KeyCode key) { Input.PressKey(key); EngineHost.Step(); }
    public static void Touch(float x, float y) { Input.SetPointer(true, new Vector2(x, y)); EngineHost.Step(); }
    public static void Release() { Input.SetPointer(false, Input.mousePosition); EngineHost.Step(); }
    public static void Wait(float seconds) { EngineHost.Run(seconds); }

    /// <summary>The object's active state and every text under it.</summary>
    public static string Show(string objectName)
    {
        GameObject go = GameObject.Find(objectName) ?? EngineHost.FindAny(objectName);
        if (go == null) return objectName + ": not found";
        var sb = new StringBuilder(objectName + (go.activeInHierarchy ? ": active" : ": inactive"));
        foreach (Text t in go.GetComponentsInChildren<Text>(true))
            if (!string.IsNullOrEmpty(t.text)) sb.Append("\n  " + t.name + (t.gameObject.activeInHierarchy ? "" : " (hidden)") + ": " + t.text);
        return sb.ToString();
    }

    /// <summary>One typed line; returns what it prints. While the exit dialog is open the line answers it.</summary>
    public static string Execute(string line)
    {
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        if (AndroidActivity.Current.ExitDialogOpen)
        {
            AndroidActivity.Current.AnswerExitDialog(w[0] == "yes");
            EngineHost.Step();
            return w[0] == "yes" ? "exit dialog: yes" : "exit dialog: no";
        }
        switch (w[0])
        {
            case "send": Send(w[1], w[2].Split(' ')[0], w[2].Contains(' ') ? w[2].Substring(w[2].IndexOf(' ') + 1) : null); return null;
            case "set": Set(w[1], w.Length > 2 ? w[2] : ""); return null;
            case "key": Key(Enum.Parse<KeyCode>(w[1])); return AndroidActivity.Current.ExitDialogOpen ? "exit dialog open (yes / no)" : null;
            case "touch": Touch(float.Parse(w[1]), float.Parse(w[2])); return null;
            case "release": Release(); return null;
            case "wait": Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); return AndroidActivity.Current.ExitDialogOpen ? "exit dialog open (yes / no)" : null;
            case "show": return Show(string.Join(" ", w.Skip(1)));
            case "quit": Application.Quit(); return null;
            default: return "unknown: " + line;
        }
    }
}
