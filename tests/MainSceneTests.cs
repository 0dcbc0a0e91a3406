/*
 * Checks scn_main against GameServerApp: the home cards per country, the prize carousel, the
 * free-coin countdown, the coin shop, sharing for coins and the invite popup. Each test registers
 * a fresh account with Register, loads the scene with Enter, and reads texts with Shown, which
 * scans the host's "screen" dump for lines of the form "path: text". Popup state and private UI
 * parts are read through Active and Make.Get. The constructor resets state that lasts as long as
 * the app. Tests that change shared lists, the server clock, the server address or the phone's
 * missing packages put them back in finally blocks, so later tests see the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using zaldaza.scenemain;

/// <summary>
/// The main scene as the host builds it, against the server stand-in: home,
/// prize carousel, get more coins, coin shop, share for coins and the invite popup; then the
/// rules they rest on.
/// </summary>
public class MainSceneTests : GameTest
{
    /// <summary>
    /// Path prefixes of screen lines, joined with the child path a test reads.
    /// </summary>
    private const string Home = "PopupMainControl/PopupHome/";
    private const string Slide = "PopupMainControl/PopupSlideItem/";
    private const string Coin = "PopupMainControl/PopupGetMoreCoin/List/";
    private const string Notice = "PopupControl/PopupNotification/Message";

    public MainSceneTests()
    {
        // The cards of the last country shown and the coin config (the packs, the free-coin
        // countdown on its kept object) live as long as the app; a test starts the app, at the
        // sign-in scene.
        Run("scene scn_login");
        // A fresh cache drops the cards of the country last shown.
        GameConst.dataCountry = new DataCountryCache();
        // ConfigManager objects kept from earlier tests are destroyed so that their coin countdown
        // stops.
        foreach (GameObject go in EngineLoop.LiveObjects().Where(o => o.name == "__ConfigManager__"))
        {
            UnityEngine.Object.Destroy(go);
        }
        // Clearing the private static instance makes ConfigManager.Instance build a new one;
        // GetField returns null when no such field exists, and SetValue then throws.
        typeof(ConfigManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    private static PopupMainControl Main
    {
        get { return PopupMainControl.Instance; }
    }

    private static int Coins
    {
        get { return UserInformation.Instance.Coins; }
    }

    // Registers an account of that country and signs in; returns its e-mail.
    private string Register(string country)
    {
        // Eight hex characters of a new GUID give each test its own account.
        string email = "main" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
        // The country code is the last register argument, and the login follows at once.
        Run("api Post_Register " + email + " Player secret1 \"\" 0500000000 01/01/2000 1 " + country, "login " + email + " secret1");
        return email;
    }

    private void Enter()
    {
        // The second of waiting lets the scene load the account and its cards.
        Run("scene scn_main", "wait 1");
    }

    // The text shown at that path, or null when none shows.
    private string Shown(string path)
    {
        foreach (string line in host.Screen().Split(Environment.NewLine))
        {
            // The ordinal match with the ": " suffix keeps a path from matching a longer sibling
            // path.
            if (line.StartsWith(path + ": ", StringComparison.Ordinal))
            {
                // Skips the path and ": " to leave only the text.
                return line.Substring(path.Length + 2);
            }
        }
        return null;
    }

    private static bool Active(string field)
    {
        // Reads the popup field by name and reports the object's own active flag, not whether a
        // parent hides it.
        return Make.Get<Component>(Main, field).gameObject.activeSelf;
    }

    // Home
    [Fact]
    public void HomeShowsTheCountrysCardsSavesTheChoiceAndACardOpensTheLevelChooser()
    {
        string email = Register("AE");
        Enter();
        Assert.Equal("Win prizes", Shown(Home + "Title"));
        Assert.Equal("United Arab Emirates", Shown(Home + "Countries/Content"));
        // The dropdown lists the five countries in the data file's order, so index 2 below is the
        // United States.
        DropDownConfig countries = Make.Get<DropDownConfig>(Main.popupHome, "dropDownCountry");
        Assert.Equal(new[] { "AE", "SA", "US", "GB", "VN" }, Make.Get<List<DropDownItem>>(countries, "items").Select(i => i.option.strSprite));
        Assert.Equal("Prices in AED", Shown(Home + "Code"));
        // A price shows the amount and then the currency code.
        Assert.Equal("3499 AED", Shown(Home + "Cards/Card0/Price"));
        // The Emirates have fewer than four prizes, so Card3 shows nothing.
        Assert.Null(Shown(Home + "Cards/Card3/Name"));

        // The United States have five prizes: four cards show.
        string output = Run("click DropDownConfig.SetValue 2", "wait 0.5");
        Assert.Equal("United States", Shown(Home + "Countries/Content"));
        Assert.Equal("Prices in USD", Shown(Home + "Code"));
        Assert.Equal("Wireless headphones", Shown(Home + "Cards/Card3/Name"));
        // The fifth prize has no card.
        Assert.DoesNotContain("Gift card 100 USD", host.Screen());
        // The switch must print no exception.
        Assert.DoesNotContain("Exception", output);
        // The choice is saved under "country" plus the e-mail, as the dropdown index.
        Assert.Equal(2, PlayerPrefs.GetInt("country" + email));

        // Clearing the cache makes the next entry read the saved choice.
        GameConst.dataCountry = new DataCountryCache();
        Enter();
        Assert.Equal("United States", Shown(Home + "Countries/Content"));
        Assert.Equal("999 USD", Shown(Home + "Cards/Card0/Price"));

        // The first card is the United States' first prize, id 301 at 999 USD.
        Run("click CategoryButton.OnClick");
        Assert.Equal(301, GameConst.iProduct);
        Assert.Equal(999, GameConst.iValue);
        // The level chooser replaces both home and the main bar.
        Assert.True(Active("popupChooseLevel"));
        Assert.False(Active("popupHome"));
        Assert.False(Active("uiMain"));
    }

    /// <summary>
    /// A saved index wins; without one, an e-mail login shows the account's country (US) and any
    /// other login shows the first country (AE); index 3 is the United Kingdom.
    /// </summary>
    [Theory]
    [InlineData(LoginType.Email, -1, "United States", "USD")]
    [InlineData(LoginType.Facebook, -1, "United Arab Emirates", "AED")]
    [InlineData(LoginType.Email, 3, "United Kingdom", "GBP")]
    public void TheSavedCountryComesFirstThenTheAccountsForEmailElseTheFirst(LoginType type, int saved, string country, string currency)
    {
        string email = Register("US");
        // The login type is set after registering, so only the scene entry sees it.
        GameConst.loginType = type;
        if (saved >= 0)
        {
            PlayerPrefs.SetInt("country" + email, saved);
        }
        Enter();
        Assert.Equal(country, Shown(Home + "Countries/Content"));
        Assert.EndsWith(" " + currency, Shown(Home + "Cards/Card0/Price"));
    }

    [Fact]
    public void InArabicTheCurrencyLabelPutsTheCodeFirst()
    {
        Register("AE");
        PlayerPrefs.SetString("language", "Arabic");
        Enter();
        // In Arabic the code comes before the localized text, and each is wrapped in its own color
        // tag.
        Assert.Equal(" <color=#90298BFF>AED</color> <color=#323232FF>" + Localization.Get(2180) + "</color>", Shown(Home + "Code"));
    }

    [Fact]
    public void ACountryWithoutPrizesShowsTheNoCardNotice()
    {
        // France is appended as index 5, after the file's five countries.
        GameConst.countrycodes.Add(new CountryCode { code = "FR", name = "France", dial_code = "+33", currency = "EUR" });
        try
        {
            Register("AE");
            Enter();
            Run("click DropDownConfig.SetValue 5", "wait 0.5");
        }
        finally
        {
            // Removed in finally so later tests see the file's list; the assertions below read the
            // screen that still shows France.
            GameConst.countrycodes.RemoveAt(5);
        }
        Assert.Equal("No prizes here yet.", Shown(Home + "Noti"));
        Assert.Equal("Prices in EUR", Shown(Home + "Code"));
        Assert.Null(Shown(Home + "Cards/Card0/Name"));
    }

    [Theory]
    [InlineData(1, "Smartphone 128 GB")]
    [InlineData(99, null)]
    public void ACategoryOpensTheCarouselOrTheNoProductNotice(int category, string product)
    {
        Register("AE");
        Enter();
        // Category 1 holds prizes; 99 holds none.
        Run("click PopupHome.OnCategoryClick " + category, "wait 0.5");
        Assert.Equal(product != null, Active("popupSlideItem"));
        Assert.Equal(product == null, Active("popupHome"));
        if (product != null)
        {
            Assert.Equal(product, Shown(Slide + "Result/SlideProduct/Products/Product(Clone)/Name"));
            Assert.Equal("2 prizes", Shown(Slide + "Result/Count"));
            // A single prize dragged to the end of the slider stays at the start.
            ScrollRect slider = Make.Get<ScrollRect>(Main.popupSlideItem, "slideProduct");
            // With one prize the slider has only one place, so a drag to the end snaps back to 0.
            slider.horizontalNormalizedPosition = 1;
            Run("click PopupSlideItem.OnValueChange");
            Assert.Equal(0f, slider.horizontalNormalizedPosition);
        }
        else
        {
            Assert.Equal("This category has no prizes yet.", Shown(Home + "PopupNotification/Message"));
        }
    }

    [Fact]
    public void SoundWinnersAndTheBackKeyOpenTheirPopups()
    {
        Register("AE");
        Enter();
        Run("click PopupHome.OnClickSound");
        Assert.Contains("PopupMusic", host.Screen());
        // Escape on home asks before quitting; No closes the question.
        Run("key Escape");
        Assert.Equal("Do you want to quit the game?", Shown("PopupControl/PopupCloseApp/Message"));
        Run("click PopupCloseApp.OnClickNo", "click PopupHome.OnClickShowWinners");
        Assert.True(Active("popupTop"));
        Assert.False(Active("popupHome"));

        // Home is shown again directly so that Escape asks once more.
        Main.popupHome.Show();
        Run("key Escape", "click PopupCloseApp.OnClickYes");
        // Yes stops the host.
        Assert.True(host.Stopped);
    }

    [Fact]
    public void ANewWinnerPlaysTheSoundAndPulsesTheCupForThreeSeconds()
    {
        Register("AE");
        Enter();
        TweenColor cup = Make.Get<TweenColor>(Main.popupHome, "tweenCup");
        Assert.False(cup.gameObject.activeSelf);
        ConfigManager.Instance.NewWinner();
        // After 0.4 s the cup is showing.
        Run("wait 0.4");
        Assert.True(cup.gameObject.activeSelf);
        // An alpha between 0.3 and 0.95 shows the color tween in progress.
        Assert.InRange(cup.GetComponent<Image>().color.a, 0.3f, 0.95f);
        Assert.True(Make.Get<AudioSource>(MusicControl.Instance, "source").isPlaying);
        // The new-winner flag is cleared once it has been handled.
        Assert.False(ConfigManager.Instance.isNewWin);
        // 3.1 s after the call the three-second pulse is over and the cup is hidden.
        Run("wait 2.7");
        Assert.False(cup.gameObject.activeSelf);
    }

    // The carousel of the United States' five prizes.
    private ScrollRect UsCarousel()
    {
        Register("AE");
        Enter();
        // OnClickItem opens the carousel from home, and the United States are loaded into it
        // whatever the account's country.
        Run("click PopupHome.OnClickItem", "click PopupSlideItem.LoadItemByCountry US", "wait 0.5");
        return Make.Get<ScrollRect>(Main.popupSlideItem, "slideProduct");
    }

    [Fact]
    public void TheCarouselStepsThroughACountrysPrizesAndWinItOpensTheLevelChooser()
    {
        ScrollRect slider = UsCarousel();
        UIProduct[] products = UnityEngine.Object.FindObjectsOfType<UIProduct>();
        // The five United States prizes, ids 301 to 305, in carousel order.
        Assert.Equal(new[] { 301, 302, 303, 304, 305 }, products.Select(p => p.product.id));
        // The first prize has no Back button.
        Assert.False(Make.Get<GameObject>(Main.popupSlideItem, "objBtnBack").activeSelf);

        // Two steps forward reach the third of five prizes; with four gaps each step is 0.25, so
        // the slider sits at 2 × 0.25 = 0.5.
        Run("click PopupSlideItem.moveScroll 1", "click PopupSlideItem.moveScroll 1");
        Assert.Equal("Bluetooth speaker", Shown(Slide + "Result/CurrentName"));
        Assert.Equal("8 prizes", Shown(Slide + "Result/Count"));
        Assert.Equal(0.5f, slider.horizontalNormalizedPosition);
        Assert.True(Make.Get<GameObject>(Main.popupSlideItem, "objBtnBack").activeSelf);

        // Opens the info of the fourth prize without moving the carousel.
        Main.popupSlideItem.OnClickProduct(products[3]);
        Assert.Equal("Wireless headphones", Shown(Slide + "PopupItemInfo/Name"));
        Assert.Equal("249 USD", Shown(Slide + "PopupItemInfo/Price"));
        Assert.Equal("4", Shown(Slide + "PopupItemInfo/Quantity"));

        // Win it takes the carousel's current prize, id 303 at 129, not the one whose info is
        // open.
        Run("click PopupSlideItem.OnClickWinIt");
        Assert.Equal(303, GameConst.iProduct);
        Assert.Equal(129, GameConst.iValue);
        Assert.True(Active("popupChooseLevel"));
        Assert.False(Active("popupSlideItem"));
        Assert.False(Active("popupHome"));
    }

    /// <summary>
    /// "0" steps back from the first prize and stays there; six steps forward stop at the fifth
    /// prize, position 1.
    /// </summary>
    [Theory]
    [InlineData("0", "Smartphone 256 GB", 0f)]
    [InlineData("1 1 1 1 1 1", "Gift card 100 USD", 1f)]
    public void BackAndNextStayWithinThePrizes(string moves, string name, float position)
    {
        ScrollRect slider = UsCarousel();
        foreach (string move in moves.Split(' '))
        {
            Run("click PopupSlideItem.moveScroll " + move);
        }
        Assert.Equal(name, Shown(Slide + "Result/CurrentName"));
        Assert.Equal(position, slider.horizontalNormalizedPosition);
        // Back shows only away from the first prize, and Next only away from the last.
        Assert.Equal(position > 0, Make.Get<GameObject>(Main.popupSlideItem, "objBtnBack").activeSelf);
        Assert.Equal(position < 1, Make.Get<GameObject>(Main.popupSlideItem, "objBtnNext").activeSelf);
    }

    [Fact]
    public void ACountryWithoutPrizesAfterOneWithPrizesHidesBackAndNext()
    {
        UsCarousel();
        // One step forward comes first, so Back is showing before the empty country loads.
        Run("click PopupSlideItem.moveScroll 1", "click PopupSlideItem.LoadItemByCountry FR", "wait 0.5");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<UIProduct>());
        Assert.False(Make.Get<GameObject>(Main.popupSlideItem, "objBtnBack").activeSelf);
        Assert.False(Make.Get<GameObject>(Main.popupSlideItem, "objBtnNext").activeSelf);
    }

    /// <summary>
    /// 0.3 lands on the second prize and snaps to 0.25, 0.6 lands on the fourth at 0.75, and the
    /// end lands on the last prize.
    /// </summary>
    [Theory]
    [InlineData(0.3f, "Gift card 25 USD", 0.25f)]
    [InlineData(0.6f, "Wireless headphones", 0.75f)]
    [InlineData(1f, "Gift card 100 USD", 1f)]
    public void AScrollPositionPicksThePrizeOfItsBand(float scrolled, string name, float position)
    {
        ScrollRect slider = UsCarousel();
        slider.horizontalNormalizedPosition = scrolled;
        Run("click PopupSlideItem.OnValueChange");
        Assert.Equal(name, Shown(Slide + "Result/CurrentName"));
        Assert.Equal(position, slider.horizontalNormalizedPosition);
    }

    // Get more coins
    [Fact]
    public void GetMoreCoinsCountsTheFreeCoinSecondsDownAndTheBackKeyGoesHome()
    {
        Register("AE");
        Enter();
        // A new account starts with one coin.
        Assert.Equal(1, Coins);
        Run("click UIMain.OnClickCoin", "wait 0.1");
        Assert.Equal("Free coins in", Shown(Coin + "HoldIt2"));
        int seconds = int.Parse(Shown(Coin + "Seconds"));
        // The free-coin wait starts near 300 s.
        Assert.InRange(seconds, 290, 300);
        Run("wait 3");
        // Each second of play takes one off the shown count.
        Assert.Equal((seconds - 3).ToString(), Shown(Coin + "Seconds"));
        // Escape closes the popup and returns to home.
        Run("key Escape");
        Assert.False(Active("popupGetMoreCoin"));
        Assert.True(Active("popupHome"));
    }

    // Earn, redeem and invite show an interstitial first; buying shows none.
    [Theory]
    [InlineData("ShowPopupEarnit", "popupEarnItAndSend", 1)]
    [InlineData("OnClickRequestIt", "popupRedeemit", 1)]
    [InlineData("OnClickInviteIt", "popupShareFriendNew", 1)]
    [InlineData("OnClickBuy", "popupBuyIt", 0)]
    public void EachWayToMoreCoinsOpensItsPopup(string button, string popup, int ads)
    {
        Register("AE");
        Enter();
        Run("click UIMain.OnClickCoin");
        // ShownCount counts across the whole run, so only the rise from this click is compared.
        int shown = InterstitialAd.ShownCount;
        Run("click PopupGetMoreCoin." + button);
        Assert.Equal(ads, InterstitialAd.ShownCount - shown);
        Assert.True(Active(popup));
        Assert.False(Active("popupGetMoreCoin"));
    }

    [Theory]
    [InlineData(4, false)]
    [InlineData(5, true)]
    public void FromFiveCoinsTheCountdownShowsDashes(int coins, bool dashes)
    {
        Register("AE");
        Enter();
        // The coin count is set on the client only, and the popup reads it when it opens.
        UserInformation.Instance.UserData.user.coin = coins;
        Run("click UIMain.OnClickCoin", "wait 1.1");
        // Below five coins the countdown shows its seconds; from five on it shows dashes and a
        // different text.
        Assert.Equal(dashes ? "--" : ConfigManager.Instance.countDownCoin.ToString(), Shown(Coin + "Seconds"));
        Assert.Equal(Localization.Get(dashes ? 2146 : 2012), Shown(Coin + "HoldIt2"));
    }

    /// <summary>
    /// With the server clock unchanged the request comes too early and grants nothing; 301 s later
    /// the server's wait is over and one coin is granted.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(301, 2)]
    public void AtZeroTheCountdownAsksAgainAndTheServerGrantsOnceItsWaitIsOver(int later, int coins)
    {
        Register("AE");
        Enter();
        Func<DateTime> now = GameServerApp.Now;
        // Shifts the server's clock; it is restored in finally.
        GameServerApp.Now = () => now().AddSeconds(later);
        try
        {
            // A one-second countdown reaches zero within the wait and asks the server.
            ConfigManager.Instance.countDownCoin = 1;
            Run("wait 1.5");
        }
        finally
        {
            GameServerApp.Now = now;
        }
        Assert.Equal(coins, Coins);
        // Either way the countdown starts again near 300 s.
        Assert.InRange(ConfigManager.Instance.countDownCoin, 290, 300);
    }

    [Fact]
    public void AFreeCoinErrorFallsBackToTheShortWait()
    {
        Register("AE");
        Enter();
        // An unknown token makes the server refuse.
        UserInformation.Instance.UserData.token = "unknown";
        ConfigManager.Instance.countDownCoin = 1;
        Run("wait 1.2");
        // The countdown falls back to GameConst.countDownGetCoinFree, with one second allowed to
        // have ticked already.
        Assert.InRange(ConfigManager.Instance.countDownCoin, GameConst.countDownGetCoinFree - 1, GameConst.countDownGetCoinFree);
        Assert.Equal(Localization.Get(3005), Shown(Notice));
    }

    [Fact]
    public void AFreeCoinRequestWithoutAConnectionShowsTheNoConnectionNotice()
    {
        Register("AE");
        Enter();
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // Points the client at a port with no listener; the address is restored in finally.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", ClosedPortUrl());
        try
        {
            ConfigManager.Instance.countDownCoin = 1;
            Run("wait 1.2");
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        }
        Assert.Equal(Localization.Get(2122), Shown(Notice));
    }

    // Coin shop
    private void OpenShop()
    {
        // Opens the shop through Get more coins, waiting for each popup.
        Run("click UIMain.OnClickCoin", "wait 0.1", "click PopupGetMoreCoin.OnClickBuy", "wait 0.1");
    }

    [Fact]
    public void APaidPackIsConfirmedByTheServerAndTheSuccessNoticeGoesHome()
    {
        string email = Register("AE");
        Enter();
        OpenShop();
        string screen = host.Screen();
        // Packs show a dollar price and a comma-grouped coin count.
        Assert.Contains("ItemIAP/Coin: 100", screen);
        Assert.Contains("ItemIAP(Clone)/Price: $4.99", screen);
        Assert.Contains("ItemIAP(Clone)/Coin: 1,200", screen);

        string token = "paid-" + Guid.NewGuid().ToString("N");
        // The store reports the token paid and the server knows it as paid; the coins need both.
        BillingStore.PayNextPurchase(token);
        GameServerApp.MarkPurchasePaid(token);
        // The second pack holds 550 coins, so one coin becomes 551.
        UnityEngine.Object.FindObjectsOfType<ItemIAP>()[1].OnClickBuy();
        Run("wait 0.5");
        Assert.Equal(551, Coins);
        Assert.Equal("You got 550 coins!", Shown("PopupMainControl/PopupIAP/PopupBuySuccess/Message"));
        // Closing the success notice goes home.
        Run("click PopupNotification.OnClickButton");
        Assert.True(Active("popupHome"));
        Assert.False(Active("popupBuyIt"));
        // A fresh login prints the server's count, so the coins were stored there.
        Assert.Contains("coins 551", Run("login " + email + " secret1"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnUnpaidPurchaseShowsTheRefusalAndGrantsNothing(bool storeTookIt)
    {
        string email = Register("AE");
        Enter();
        OpenShop();
        // Whether the store refuses or pays with a token the server never marked, the server
        // refuses the purchase.
        if (storeTookIt)
        {
            // The store answers paid, but the server never saw the payment.
            BillingStore.PayNextPurchase("unmarked-" + Guid.NewGuid().ToString("N"));
        }
        Run("click ItemIAP.OnClickBuy", "wait 0.5");
        Assert.Equal("The purchase was not paid.", Shown(Notice));
        // Coins stay at one on both client and server.
        Assert.Equal(1, Coins);
        Assert.Contains("coins 1", Run("login " + email + " secret1"));
    }

    // Share for coins
    private ItemShareNew[] OpenShare()
    {
        Run("click UIMain.OnClickCoin", "wait 0.1", "click PopupGetMoreCoin.OnClickInviteIt");
        return UnityEngine.Object.FindObjectsOfType<ItemShareNew>();
    }

    [Fact]
    public void SharingToTheChosenAppWritesTheImageSendsTheIntentAndCreditsTheCoins()
    {
        Register("AE");
        Enter();
        ItemShareNew[] items = OpenShare();
        // Four share targets: two pay 50 coins and two pay 10.
        Assert.Equal(new[] { "50 coins", "50 coins", "10 coins", "10 coins" }, items.Select(i => Make.Get<Text>(i, "coin").text));
        // Submit stays hidden until a target is chosen.
        Assert.Null(Shown("PopupMainControl/PopupShareFriendsNew/Share/Submit"));
        items[2].OnClick();
        Assert.NotNull(Shown("PopupMainControl/PopupShareFriendsNew/Share/Submit"));

        // Sharing starts an Android intent for the chosen target's package.
        Run("click PopupShareFriendsNew.OnClickShare", "wait 1");
        AndroidIntent intent = AndroidPhone.StartedIntents.Last();
        Assert.Equal("com.snapchat.android", intent.Package);
        // The image is passed as a content URI under the app's file provider, whose file name
        // points to the copy written in persistentDataPath.
        Assert.StartsWith("content://" + AndroidPhone.PackageName + ".fileprovider/", intent.Extras["EXTRA_STREAM"]);
        string image = Path.Combine(Application.persistentDataPath, Path.GetFileName(intent.Extras["EXTRA_STREAM"]));
        // The written image matches the bundled resource byte for byte.
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "ImageShareSocial.png")), File.ReadAllBytes(image));
        // The third target pays 10: 1 + 10 = 11.
        Assert.Equal(11, Coins);
    }

    [Fact]
    public void OnlyTheLastChosenShareTargetIsMarked()
    {
        Register("AE");
        Enter();
        ItemShareNew[] items = OpenShare();
        items[0].OnClick();
        items[3].OnClick();
        // Choosing a second target clears the first target's highlight.
        Assert.Equal(new[] { false, false, false, true }, items.Select(i => Make.Get<Image>(i, "imgBg").enabled));
    }

    [Theory]
    [InlineData(false, "Coins for only 5 shares per day! Come back tomorrow")]
    [InlineData(true, "WhatsApp have not been installed. Please install WhatsApp and try sharing again")]
    public void OverTheLimitOrWithoutTheAppASharePaysNothing(bool appMissing, string notice)
    {
        Register("AE");
        // Five shares recorded on the server first reach the daily limit; in the missing-app case
        // the loop is skipped instead.
        for (int i = 0; i < 5 && !appMissing; i++)
        {
            Run("api Get_ShareImageSuccessWhatapps");
        }
        Enter();
        int coins = Coins;
        // The fourth target; its package is marked missing after the choice, so only the share
        // notices it.
        OpenShare()[3].OnClick();
        if (appMissing)
        {
            AndroidPhone.MissingPackages.Add("com.whatsapp");
        }
        try
        {
            Run("click PopupShareFriendsNew.OnClickShare", "wait 0.5");
        }
        finally
        {
            // Removed in finally so later shares find the app.
            AndroidPhone.MissingPackages.Remove("com.whatsapp");
        }
        Assert.Equal(notice, Shown(Notice));
        // Neither case changes the coins.
        Assert.Equal(coins, Coins);
    }

    // Invite popup
    [Fact]
    public void TheInvitePopupShowsItsTexts()
    {
        Register("AE");
        Enter();
        // Opens the invite popup directly.
        Run("click PopupFriendIt.Show", "wait 0.1");
        string[] texts = { "Title", "DesTitle", "Search", "SelectAll", "Invite", "Cancel" };
        Assert.Equal(new[] { "Friend it", "Invite your friends", "Search", "Select all", "Invite", "Cancel" }, texts.Select(t => Shown("PopupFriendIt/" + t)));
    }
}
