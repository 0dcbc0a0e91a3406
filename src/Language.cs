/// <summary>
/// Languages of the texts; the server numbers them through GameConst.LanguageToInt.
/// </summary>
public enum Language
{
    English,
    Chinese,
    Spanish,
    Arabic
}
