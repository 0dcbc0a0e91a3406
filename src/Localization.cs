using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by id in the current language, read from Resources/Localization/LANGUAGE; a language
/// with no file falls back to English.
/// </summary>
public static class Localization
{
    private static string loadedLanguage;
    private static Dictionary<int, string> texts;

    /// <summary>
    /// plain asks for the text as stored; the English texts need no other form.
    /// </summary>
    public static string Get(int id, bool plain = false)
    {
        string language = ConfigLocalization.Instance.language;
        if (texts == null || loadedLanguage != language)
        {
            Load(language);
        }
        string text;
        if (texts.TryGetValue(id, out text))
        {
            return text;
        }
        return id.ToString();
    }

    static void Load(string language)
    {
        TextAsset asset = Resources.Load("Localization/" + language) as TextAsset;
        if (asset == null)
        {
            asset = (TextAsset)Resources.Load("Localization/English");
        }
        texts = new Dictionary<int, string>();
        foreach (LocalizationText record in JsonUtility.FromJson<LocalizationData>(asset.text).records)
        {
            texts[record.id] = record.text;
        }
        loadedLanguage = language;
    }

    [System.Serializable]
    class LocalizationData
    {
        public LocalizationText[] records;
    }

    [System.Serializable]
    class LocalizationText
    {
        public int id;
        public string text;
    }
}
