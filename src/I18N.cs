using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of one language, read from Resources/Config/Languages/&lt;id&gt;.txt. Each line is
/// "key = text"; lines starting with # are comments, and "\n" in a text is a line break.
/// </summary>
public class I18N
{
    private const string LanguagePath = "Config/Languages/";
    private const string FallbackLanguage = "en";

    private static I18N instance;
    public static I18N Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new I18N();
            }
            return instance;
        }
    }

    private Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// An unknown language loads English instead.
    /// </summary>
    public void SetLanguage(string id)
    {
        TextAsset file = string.IsNullOrEmpty(id) ? null : Resources.Load(LanguagePath + id) as TextAsset;
        if (file == null)
        {
            Debug.Log("I18N -> unknown language " + id + ", using " + FallbackLanguage);
            file = Resources.Load(LanguagePath + FallbackLanguage) as TextAsset;
        }
        texts = Parse(file == null ? "" : file.text);
    }

    /// <summary>
    /// The text for key, or the key itself when this language lacks it.
    /// </summary>
    public string Get(string key)
    {
        string text;
        if (key != null && texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    private static Dictionary<string, string> Parse(string content)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        string[] lines = content.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            int separator = line.IndexOf('=');
            if (line.Length == 0 || line.StartsWith("#") || separator <= 0)
            {
                continue;
            }
            string key = line.Substring(0, separator).Trim();
            string text = line.Substring(separator + 1).Trim().Replace("\\n", "\n");
            result[key] = text;
        }
        return result;
    }
}
