/// <summary>
/// One country of Resources/countryWin.
/// </summary>
[System.Serializable]
public class CountryCode
{
    public string code;
    public string name;
    public string dial_code;
    public string currency;
}
