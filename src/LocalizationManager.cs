using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created singleton, like GameManager: Chinese for a Chinese system language, English
/// otherwise, with that language's key=value lines from Resources/Localization.
/// </summary>
public class LocalizationManager
{
    private static LocalizationManager _instance;
    public static LocalizationManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }

    public UseLanguage useLanguage;
    private Dictionary<string, string> values = new Dictionary<string, string>();

    public LocalizationManager()
    {
        SystemLanguage language = Application.systemLanguage;
        useLanguage = language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified
            || language == SystemLanguage.ChineseTraditional ? UseLanguage.Chinese : UseLanguage.English;
        TextAsset lines = Resources.Load<TextAsset>("Localization/" + useLanguage);
        foreach (string line in lines.text.Split('\n'))
        {
            int index = line.IndexOf('=');
            if (index > 0)
            {
                values[line.Substring(0, index)] = line.Substring(index + 1);
            }
        }
    }

    /// <summary>
    /// A key missing from the file gives the key itself.
    /// </summary>
    public string GetValue(string key)
    {
        string value;
        return values.TryGetValue(key, out value) ? value : key;
    }
}
