/*
 * Holds game-wide settings and shared mutable state as static fields, which other classes such as
 * ConfigManager and UIGameplay read and write. The gender and country lists are built lazily on
 * the first read of genders or countrycodes: genders from two localized labels, countries from the
 * countryWin JSON resource. The lookup methods treat an int id as a zero-based position in those
 * lists, and the language methods map between the numbers 1 to 4 and language names.
 */
using UnityEngine;
using System.Collections.Generic;
using ENET.API;

public class GameConst
{
    public static readonly string version = "1.1.3";
    /// <summary>
    /// Seconds ConfigManager waits before retrying a free coin when the server reports a status
    /// above 1 while the player has fewer than 5 coins.
    /// </summary>
    public static readonly int countDownGetCoinFree = 100;

    public static readonly string strLinkAndroid = "https://play.google.com/store/apps/details?id=com.billitapp";
    public static readonly string strLinkIOS = string.Empty;
    public static readonly string NAME_SCENE_LOGIN = "scn_login";
    public static readonly string NAME_SCENE_MAIN = "scn_main";

    public static string NAME_SCENE_GAME = "scn_game";
    public static readonly string NAME_SCENE_GAME_ZIZ = "scn_game";
    public static readonly string NAME_SCENE_GAME_FLAPY = "scn_game_flapy";

    public static bool isShowFullScreen = false;

    public static bool isPlayvideo = false;

    public static DataGame dataGame = new DataGame();

    public static string username = string.Empty;

    public static string idFacebook;

    public static int iMyCoin = 0;
    public static int[] arrCoinLevel = new int[3] { 2, 2, 2 };
    /// <summary>
    /// UIGameplay indexes this by the chosen level minus one, so level 1 plays 60 seconds and level
    /// 3 plays 120.
    /// </summary>
    public static int[] arrTimeLevel = new int[3] { 60, 90, 120 };

    /// <summary>
    /// UIGameplay uses these seconds instead of arrTimeLevel when dataGame.isLevelBlock is false.
    /// </summary>
    public static int timePassa = 30; //fix time game for free

    public static int coinEarnVideo = 5;
    public static int coinEarnShare = 25;

    public static int coinEarnShareFacebook = 50;
    public static int coinEarnShareInstagram = 50;
    public static int coinEarnShareSnapChat = 10;
    public static int coinEarnShareWhatapps = 10;

    public static int limitShareFacebook = 5;
    public static int limitShareInstagram = 5;
    public static int limitShareSnapchat = 5;
    public static int limitShareWhatapps = 5;

    public static int iValue = 0;
    public static int iProduct = 1;

    public static DataCountryCache dataCountry = new DataCountryCache();

    public static CacheUserInfoLogin cacheUserLogin = new CacheUserInfoLogin();

    public static LoginType loginType = LoginType.Facebook;

    public static string usernameFacebook = string.Empty;

    public static bool isLogin = false;
    public static bool isAutoLogin = false;

    public static int iCoinAdd = 0;

    public static bool isShowLevel = false;

    /// <summary>
    /// Seconds of pause allowed in UIGameplay; when they run out, the game ends as a loss.
    /// </summary>
    public static int maxTimeStop = 30;





    private static List<GenderCode> m_Gender;

    public static List<GenderCode> genders
    {
        get
        {
            if (m_Gender == null)
            {
                InitGenderCode();
            }
            return m_Gender;
        }
    }

    private static List<CountryCode> m_CountryCodes;
    public static List<CountryCode> countrycodes
    {
        get
        {
            if (m_CountryCodes == null)
                InitCountryCode();
            return m_CountryCodes;
        }
    }



    static void InitCountryCode()
    {
        m_CountryCodes = new List<CountryCode>();
        // Expects a TextAsset named countryWin under a Resources folder, whose JSON has a records
        // array matching MapCountryCode.
        string jsonText = ((TextAsset)Resources.Load("countryWin")).text;
        var info =  JsonUtility.FromJson<MapCountryCode>(jsonText);
        m_CountryCodes.AddRange(info.records);
    }


    public static void UpdateGender()
    {
        // Before the first read of genders there is nothing to refresh. After it, the labels are
        // replaced in place at index 0 (male) and 1 (female), which keeps the positions
        // GetGenderCode relies on.
        if (m_Gender == null) return;
        GenderCode male = new GenderCode();
        male.code = EnumGender.Male.ToString();
        male.gender = Localization.Get(1020, true);

        GenderCode female = new GenderCode();
        female.code = EnumGender.Female.ToString();
        female.gender = Localization.Get(1021, true);

        m_Gender[0] = male;
        m_Gender[1] = female;
    }

    public static void UpdateCountry()
    {
        
    }

    static void InitGenderCode()
    {
        m_Gender = new List<GenderCode>();
        GenderCode male = new GenderCode();
        male.code = EnumGender.Male.ToString();
        male.gender = Localization.Get(1020, true);

        GenderCode female = new GenderCode();
        female.code = EnumGender.Female.ToString();
        female.gender = Localization.Get(1021, true);

        m_Gender.Add(male);
        m_Gender.Add(female);
    }

    /// <summary>
    /// Reads m_Gender directly, so genders must have been read at least once before; id is the
    /// position, 0 for male and 1 for female.
    /// </summary>
    public static string GetGenderCode(int id)
    { 
        GenderCode g = m_Gender.Find(delegate(GenderCode c)
        {
            return m_Gender.IndexOf(c) == id;
        });
        return g.code;
    }

    /// <summary>
    /// With no match, Find yields null, so the result is IndexOf(null), which is -1 unless the list
    /// holds a null entry.
    /// </summary>
    public static int GetIndexCountry(string code)
    {
        CountryCode g = countrycodes.Find(delegate (CountryCode c)
        {
            return c.code == code;
        });
        return countrycodes.IndexOf(g);
    }

    /// <summary>
    /// id must be a position within countrycodes; otherwise Find yields null and reading code
    /// throws NullReferenceException. GetCountryDialCode and GetCountryCurrency follow the same
    /// rule.
    /// </summary>
    public static string GetCountryCode(int id)
    {
        CountryCode g = countrycodes.Find(delegate (CountryCode c)
        {
            return countrycodes.IndexOf(c) == id;
        });
        return g.code;
    }

    public static string GetCountryDialCode(int id)
    {
        CountryCode g = countrycodes.Find(delegate (CountryCode c)
        {
            return countrycodes.IndexOf(c) == id;
        });
        return g.dial_code;
    }

    public static string GetCountryCurrency(int id)
    {
        CountryCode g = countrycodes.Find(delegate (CountryCode c)
        {
            return countrycodes.IndexOf(c) == id;
        });
        return g.currency;
    }

    /// <summary>
    /// Any id other than 1, 2 or 3, including 0 and negative values, maps to Arabic; LanguageToInt
    /// reverses the mapping and sends unknown names to 4.
    /// </summary>
    public static string GetLanguage(int id)
    {
        switch (id)
        {
            case 1:
                return Language.English.ToString();
            case 2:
                return Language.Chinese.ToString();
            case 3:
                return Language.Spanish.ToString();
            default:
                return Language.Arabic.ToString();
        }
    }

    public static int LanguageToInt(string language)
    {
        switch (language)
        {
            case "English":
                return 1;
            case "Chinese":
                return 2;
            case "Spanish":
                return 3;
            default:
                return 4;
        }
    }
}

/// <summary>
/// JsonUtility cannot parse a top-level JSON array, so the resource's records field fills this
/// list.
/// </summary>
public class MapCountryCode
{
    public List<CountryCode> records = new List<CountryCode>();
}

//genders
public class GenderCode
{
    public string code;
    public string gender;
}

//country cache
public class DataCountryCache
{
    public int oldValueCountry = -1;
    public List<ProductInfo> cards = new List<ProductInfo>();
}
