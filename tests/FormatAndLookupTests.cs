/*
 * Checks number formatting in FormatCoin and FormatCurrency and the country, gender and language
 * look-ups of GameConst by calling them directly. The assembly-wide attribute turns off xUnit's
 * parallel runs, because the game tests share static state and environment variables.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Number formats, and the country, gender and language look-ups of GameConst.
/// </summary>
public class FormatAndLookupTests
{
    [Fact]
    public void FormatCoinGroupsThenCutsLongNumbers()
    {
        Assert.Equal("999", FormatCoin.Format(999));
        Assert.Equal("123,456", FormatCoin.Format(123456));
        // Seven digits are grouped and then cut: 1,234,567 shows as "1,234,5+".
        Assert.Equal("1,234,5+", FormatCoin.Format(1234567));
    }

    [Theory]
    [InlineData(123456789, "123M")]
    [InlineData(12345678, "12.3M")]
    [InlineData(123456, "123K")]
    [InlineData(12345, "12.3K")]
    [InlineData(9999, "9,999")]
    public void KiloFormatPicksTheUnitByBand(int value, string expected)
    {
        // Invariant culture fixes "." as the decimal point in "12.3M".
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Assert.Equal(expected, FormatCurrency.KiloFormat(value));
    }

    [Fact]
    public void CountriesComeFromTheDataFileInItsOrder()
    {
        // SA is the second country in the data file.
        int index = GameConst.GetIndexCountry("SA");
        Assert.Equal(1, index);
        Assert.Equal("SA", GameConst.GetCountryCode(index));
        Assert.Equal("+966", GameConst.GetCountryDialCode(index));
        Assert.Equal("SAR", GameConst.GetCountryCurrency(index));
        // An unknown code gives -1.
        Assert.Equal(-1, GameConst.GetIndexCountry("XX"));
    }

    [Fact]
    public void GendersAreMaleThenFemaleWithTheirTexts()
    {
        Assert.Equal("Male", GameConst.genders[0].gender);
        Assert.Equal("Female", GameConst.genders[1].gender);
        Assert.Equal("Male", GameConst.GetGenderCode(0));
        Assert.Equal("Female", GameConst.GetGenderCode(1));
    }

    [Fact]
    public void LanguageIdsMapBothWaysAndUnknownsGoToArabic()
    {
        foreach (int id in new[] { 1, 2, 3, 4 })
        {
            // Ids 1 to 4 survive a round trip through the language name.
            Assert.Equal(id, GameConst.LanguageToInt(GameConst.GetLanguage(id)));
        }
        Assert.Equal("Arabic", GameConst.GetLanguage(0));
        // An unknown name maps to 4.
        Assert.Equal(4, GameConst.LanguageToInt("Klingon"));
    }
}
