using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chosen language (PlayerPrefs "language", English by default) and its font.
/// </summary>
public class ConfigLocalization
{
    private static ConfigLocalization instance;

    public static ConfigLocalization Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConfigLocalization();
            }
            return instance;
        }
    }

    public event action OnLanguageChange;

    private Font languageFont;

    public string language
    {
        get { return PlayerPrefs.GetString("language", Language.English.ToString()); }
    }

    public Font font
    {
        get
        {
            if (languageFont == null || languageFont.name != language)
            {
                languageFont = new Font(language);
            }
            return languageFont;
        }
    }

    /// <summary>
    /// Gives t and every Text under tf the language's font. The number and layout flags are for
    /// right-to-left languages; the English layout needs neither.
    /// </summary>
    public void Format(Text t, Transform tf, bool isNumber = false, bool isKeepAlign = false)
    {
        if (t != null)
        {
            t.font = font;
        }
        foreach (Text text in tf.GetComponentsInChildren<Text>())
        {
            text.font = font;
        }
    }
}
