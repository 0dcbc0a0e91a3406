/*
 * Tests reach the server through APIConnector and wait on its callback. Call steps EngineLoop
 * frame by frame until the callback has set an answer or Host.AnswerFrameLimit frames pass. Ok and
 * Refused then sort that answer into an accepted, typed response or a refusal's first error id.
 * Server state that a test bends, GameServerApp.Now and the GAME_SERVER_URL environment variable,
 * is put back in a finally block, so a failing assertion does not leave it changed for later
 * tests. Coin totals are read back through a fresh Post_Login rather than from the client's cached
 * user.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ENET.API;
using GameServer;
using GooglePlayGames;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

/// <summary>
/// Every APIConnector call through the server stand-in, each answer typed; then the
/// branches the client rests on: refusals, a dead server, ShowError's four outcomes, Logout and
/// TestAPI.
/// </summary>
public class ApiTests : GameTest
{
    // Runs frames until the call's callback comes, as the game's frame loop would.
    private static MessageWrapper Call(Action<OnWWWCallback> call)
    {
        MessageWrapper answer = null;
        call(w => answer = w);
        // When the callback fires inside call itself, the loop runs no frame; otherwise each Step
        // gives the request another frame, and after Host.AnswerFrameLimit frames with no answer
        // the NotNull check fails the test instead of letting it hang.
        for (int i = 0; i < Host.AnswerFrameLimit && answer == null; i++)
        {
            EngineLoop.Step();
        }
        Assert.NotNull(answer);
        return answer;
    }

    // The typed answer of a call the server accepted.
    private static T Ok<T>(Action<OnWWWCallback> call) where T : BaseResponse
    {
        MessageWrapper answer = Call(call);
        // A refusal's own message becomes the failure text; with no Message at all, as for an
        // unreachable server, the text is "no answer".
        Assert.True(answer.IsSuccess, answer.Message == null ? "no answer" : answer.Message.message);
        return (T)answer.Message;
    }

    // The first error id of a call the server answered and refused.
    private static int Refused(Action<OnWWWCallback> call)
    {
        MessageWrapper answer = Call(call);
        // A refusal is an answer that did arrive (not IsError) yet was not accepted, with status
        // 0; the session-ended status 2 and the old-version status 3 are checked by their own
        // tests and would fail these asserts.
        Assert.False(answer.IsError);
        Assert.False(answer.IsSuccess);
        Assert.Equal(0, answer.Message.status);
        return answer.Message.errors[0];
    }

    // A second account (password "pw"), made without signing in with it.
    private static UserData Register(string email)
    {
        return Ok<POST_Register.Response>(c => APIConnector.Post_Register(email, "Friend", "pw", "", "", "", 2, "AE", c)).data;
    }

    private static string NewEmail()
    {
        // Eight hex digits of a new Guid give each call an address no earlier account holds, since
        // registering a taken address is refused with 4002.
        return "friend" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
    }

    private static int CoinsOf(string email, string password)
    {
        return Ok<POST_Login.Response>(c => APIConnector.Post_Login(email, password, c)).data.user.coin;
    }

    // What the server stand-in prints on its console while the call runs.
    private static string ServerConsole(Action<OnWWWCallback> call)
    {
        TextWriter before = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Ok<BaseResponse>(call);
        }
        finally
        {
            Console.SetOut(before);
        }
        return printed.ToString();
    }

    [Fact]
    public void AccountsRegisterSignInAndChangeTheirSettings()
    {
        // The account made here signs in with "secret1", the password the change below starts
        // from.
        string email = SignUpAndLogin();
        Assert.Equal(email, GameConst.username);
        Assert.Contains("login refused: Wrong email or password.", Run("login " + email + " wrong"));
        Assert.Equal(4002, Refused(c => APIConnector.Post_Register(email, "Again", "pw", "", "", "", 1, "AE", c)));

        // A wrong current password is refused with 4008 and leaves the password as it was, so the
        // next change from "secret1" is accepted.
        Assert.Equal(4008, Refused(c => APIConnector.Post_ChangePassword("nope", "secret2", c)));
        Ok<POST_ChangePassword.Response>(c => APIConnector.Post_ChangePassword("secret1", "secret2", c));
        Assert.Contains("login ok: " + email, Run("login " + email + " secret2"));

        Assert.Equal("Language set to 2.", Ok<BaseResponse>(c => APIConnector.Post_Language(2, c)).message);
        // 4009 answers an unknown country here, and also an unknown address or reset token below;
        // a lower-case known code is accepted and read back in upper case.
        Assert.Equal(4009, Refused(c => APIConnector.Post_ChangeCountry("XX", c)));
        Ok<BaseResponse>(c => APIConnector.Post_ChangeCountry("us", c));
        Assert.Equal("US", Ok<POST_Login.Response>(c => APIConnector.Post_Login(email, "secret2", c)).data.user.country_code);

        Ok<BaseResponse>(c => APIConnector.Post_ForgotPassword(email, c));
        Assert.Equal(4009, Refused(c => APIConnector.Post_ForgotPassword(NewEmail(), c)));
        Assert.Equal(4009, Refused(c => APIConnector.Post_ResetPassword("no-such-token", c)));

        // Social sign-in: the same token is the same account; Twitter needs its secret.
        string token = Guid.NewGuid().ToString("N");
        // A fresh token per run means the first Facebook sign-in creates the account; the same
        // token through Google+ still gives a different id, so accounts are kept per provider.
        int facebook = Ok<POST_Login.Response>(c => APIConnector.Post_LoginFacebook(token, c)).data.user.id;
        Assert.Equal(facebook, Ok<POST_Login.Response>(c => APIConnector.Post_LoginFacebook(token, c)).data.user.id);
        Assert.NotEqual(facebook, Ok<POST_Login.Response>(c => APIConnector.Post_LoginGooglePlus(token, c)).data.user.id);
        Ok<POST_Login.Response>(c => APIConnector.Post_LoginTwitter(token, "secret", c));
        Assert.Equal(4011, Refused(c => APIConnector.Post_LoginTwitter(token, "", c)));
    }

    [Fact]
    public void CatalogueListsCountriesCategoriesAndProducts()
    {
        SignUpAndLogin();
        GET_ListCountry.Response countries = Ok<GET_ListCountry.Response>(c => APIConnector.Get_ListCountry(c));
        Assert.Contains(countries.data.countries, x => x.code == "AE" && x.name == "United Arab Emirates");
        Assert.Equal(3, Ok<GET_ListCategory.Response>(c => APIConnector.Get_ListCategory(c)).data.categories.Length);

        ProductInfo[] ae = Ok<GET_ProductByCountry.Response>(c => APIConnector.Get_ProductByCountry("AE", c)).data.products;
        // AE's catalogue is products 101 to 103, all priced in AED; an unknown country answers an
        // empty list rather than a refusal.
        Assert.Equal(new[] { 101, 102, 103 }, ae.Select(p => p.id));
        Assert.All(ae, p => Assert.Equal("AED", p.currency));
        Assert.Empty(Ok<GET_ProductByCountry.Response>(c => APIConnector.Get_ProductByCountry("XX", c)).data.products);

        // By category, in the user's own country.
        Func<int[]> audio = () => Ok<GET_ProductByCategory.Response>(c => APIConnector.Get_ProductByCategory("3", c)).data.products.Select(p => p.id).ToArray();
        // 103 is AE's product in category 3, so the account starts in AE; after the change to US
        // the same query answers 303 and 304.
        Assert.Equal(new[] { 103 }, audio());
        Ok<BaseResponse>(c => APIConnector.Post_ChangeCountry("US", c));
        Assert.Equal(new[] { 303, 304 }, audio());
    }

    [Fact]
    public void ShopPurchasesAreRefusedUntilPaidAndCouponsAsUnknown()
    {
        string email = SignUpAndLogin();
        ItemInfo[] packs = Ok<GET_ShopItem.Response>(c => APIConnector.Get_ShopItems(c)).data.packs;
        Assert.Equal(new[] { "coins_100", "coins_550", "coins_1200" }, packs.Select(p => p.id));

        string order = Guid.NewGuid().ToString("N");
        // An order not yet marked paid is refused with 4004; once MarkPurchasePaid marks it, it
        // credits 100 coins, and repeating the same order is refused again, so the balance stays
        // at 100.
        Assert.Equal(4004, Refused(c => APIConnector.Post_ConfirmIAP("coins_100", order, c)));
        GameServerApp.MarkPurchasePaid(order);
        Assert.Equal(100, Ok<POST_ConfirmIAP.Response>(c => APIConnector.Post_ConfirmIAP("coins_100", order, c)).data.coin);
        Assert.Equal(4004, Refused(c => APIConnector.Post_ConfirmIAP("coins_100", order, c)));
        Assert.Equal(100, CoinsOf(email, "secret1"));

        string friend = NewEmail();
        string friendId = Register(friend).user.id.ToString();
        string gift = Guid.NewGuid().ToString("N");
        // A gift works the same way but credits the friend named by id, here 550 coins.
        Assert.Equal(4004, Refused(c => APIConnector.Post_SendCoinIAP("coins_550", gift, friendId, c)));
        GameServerApp.MarkPurchasePaid(gift);
        Ok<BaseResponse>(c => APIConnector.Post_SendCoinIAP("coins_550", gift, friendId, c));
        Assert.Equal(550, CoinsOf(friend, "pw"));

        // This response's errors hold the id as the string "4005", so it is checked directly
        // rather than through Refused, which returns an int.
        MessageWrapper coupon = Call(c => APIConnector.Check_RedeemIt("ANY", c));
        Assert.False(coupon.IsSuccess);
        Assert.Equal(new[] { "4005" }, ((POST_ConfirmCoupon.Response)coupon.Message).errors);
    }

    [Fact]
    public void SharesAndInvitesCreditTheirCoins()
    {
        string email = SignUpAndLogin();
        // Three shares pay 50 and two pay 10, 170 in all.
        Func<Action<OnWWWCallback>, int> share = call => Ok<GET_ShareImage.Response>(call).data.coin;
        Assert.Equal(50, share(c => APIConnector.Get_ShareImageSuccess(c)));
        Assert.Equal(50, share(c => APIConnector.Get_ShareImageSuccessFacebook(c)));
        Assert.Equal(50, share(c => APIConnector.Get_ShareImageSuccessInstagram(c)));
        Assert.Equal(10, share(c => APIConnector.Get_ShareImageSuccessSnapchat(c)));
        Assert.Equal(10, share(c => APIConnector.Get_ShareImageSuccessWhatapps(c)));

        // An invite pays once a friend: the second list has one new id.
        Ok<BaseResponse>(c => APIConnector.Post_InviteFacebook(new[] { "f1", "f2" }, "me", c));
        // f2 was invited by the previous call, so only f3 counts and this call pays 25; with the
        // 170 from shares, the invites and the request together bring the balance to 245.
        Assert.Equal("1 friends invited, 25 coins.", Ok<BaseResponse>(c => APIConnector.Post_InviteFacebook(new[] { "f2", "f3" }, "me", c)).message);
        Ok<BaseResponse>(c => APIConnector.Post_RequestFacebook(new[] { "f1" }, "me", c));
        Assert.Equal(4003, Refused(c => APIConnector.Post_RequestFacebook(new string[0], "me", c)));
        Assert.Equal(170 + 75, CoinsOf(email, "secret1"));
    }

    [Fact]
    public void ActivationTakesOnlyTheCodeTheServerPrinted()
    {
        string email = SignUpAndLogin();
        string printed = ServerConsole(c => APIConnector.ResendCode(c));
        // Regex.Escape keeps the address's dots from matching any character; with no match,
        // Groups[1].Value is empty and the activation below fails.
        string code = Regex.Match(printed, "activation code for " + Regex.Escape(email) + ": (\\d+)").Groups[1].Value;
        Assert.Equal(4007, Refused(c => APIConnector.Activated("000000", c)));
        Ok<BaseResponse>(c => APIConnector.Activated(code, c));
        Assert.True(Ok<POST_Login.Response>(c => APIConnector.Post_Login(email, "secret1", c)).data.user.is_activated);

        // A new address needs a new activation; another account's address is refused.
        Assert.Equal(4002, Refused(c => APIConnector.ConfirmEmail(Register(NewEmail()).user.email, c)));
        // ConfirmEmail with another account's address is refused with 4002; a free address is
        // taken at once, so signing in with it works, but a new code is printed and the account
        // counts as not activated again.
        string moved = NewEmail();
        Assert.Contains("activation code for " + moved, ServerConsole(c => APIConnector.ConfirmEmail(moved, c)));
        Assert.False(Ok<POST_Login.Response>(c => APIConnector.Post_Login(moved, "secret1", c)).data.user.is_activated);
    }

    [Fact]
    public void GameStartsOpenLevelsAndCountsOnlyTheStartedGame()
    {
        SignUpAndLogin();
        Func<int, ACTION_StartLevel.Response.StartLevelData> start = level => Ok<ACTION_StartLevel.Response>(c => APIConnector.Action_StartLevel(level, 101, c)).data;
        Func<bool> endWon = () => Ok<ACTION_Endgame.Response>(c => APIConnector.Action_EndGame(1, 1, c)).data.hack;

        // Level 2 stays locked until level 1 is won; the first end after a start gives hack false,
        // a second end with no new start gives hack true, and a later start of level 1 is no
        // longer a first play.
        Assert.True(start(2).@lock);
        ACTION_StartLevel.Response.StartLevelData first = start(1);
        Assert.False(first.@lock);
        Assert.True(first.first_play);
        Assert.False(endWon());
        Assert.True(endWon());
        Assert.False(start(1).first_play);
        Assert.False(start(2).@lock);
        Assert.Equal(4009, Refused(c => APIConnector.Action_StartLevel(1, 999, c)));
    }

    [Fact]
    public void WonGameGivesAWinnerAndANotificationThatCanBeDeleted()
    {
        SignUpAndLogin();
        Action win = () =>
        {
            Ok<BaseResponse>(c => APIConnector.Action_StartLevel(1, 102, c));
            Ok<BaseResponse>(c => APIConnector.Action_EndGame(1, 1, c));
        };
        win();
        // The first winner listed is this account's win of product 102, shown as a 100 AED gift
        // card.
        UserWinner newest = Ok<GET_WinnerList.Response>(c => APIConnector.Get_WinnerList(1, UserInformation.Instance.UserData.token, c)).data.winners[0];
        Assert.Equal("Player", newest.fullname);
        Assert.Equal("Gift card 100 AED", newest.product);

        Func<GET_Notifications.Response.NotifyData> notes = () => Ok<GET_Notifications.Response>(c => APIConnector.Get_Notifications(1, c)).data;
        NotificationNote note = notes().notifications.Single();
        Assert.Equal("You won Gift card 100 AED at level 1.", note.content);
        // An id 1000 past the real one matches no notification and is refused with 4009; deleting
        // the real one drops the total to 0.
        Assert.Equal(4009, Refused(c => APIConnector.Get_ClearOneNotify(note.id + 1000, c)));
        Ok<BaseResponse>(c => APIConnector.Get_ClearOneNotify(note.id, c));
        Assert.Equal(0, notes().total);

        win();
        win();
        Assert.Equal("2 notifications cleared.", Ok<BaseResponse>(c => APIConnector.Get_ClearNotify(c)).message);
        Assert.Empty(notes().notifications);
    }

    [Fact]
    public void UserInfoAndFreeCoinsFollowTheServerRules()
    {
        string email = SignUpAndLogin();
        POST_UpdateUserInfo.Response info = Ok<POST_UpdateUserInfo.Response>(c => APIConnector.Post_UpdateUserInfo("New Name", "avatar_7.png", "0501", "02/02/2002", 2, "SA",
            "Tower", "Main St", "Riyadh", "11564", "0502", "Park", "Saudi Arabia", c));
        Assert.Equal("New Name", info.data.user.fullname);
        Assert.Equal("avatar_7.png", info.data.user.avatar);
        Assert.Equal("Main St", info.data.user.shipping.street);
        Assert.Equal(4009, Refused(c => APIConnector.Post_UpdateUserInfo("N", "", "", "", 1, "XX", "", "", "", "", "", "", "", c)));
        Ok<BaseResponse>(c => APIConnector.Post_ShippingDetails("0509", c));
        Assert.Equal("0509", Ok<POST_Login.Response>(c => APIConnector.Post_Login(email, "secret1", c)).data.user.shipping.phone);

        // Free coins: one now, then a wait; after the wait one more.
        Func<FreeCoinInfo> free = () => Ok<GET_FreeCoin.Response>(c => APIConnector.Get_FreeCoin(c)).data;
        // The first call grants one coin and starts a 300-second wait; asking again before the
        // wait ends leaves the count at 1.
        FreeCoinInfo now = free();
        Assert.Equal(1, now.coin);
        Assert.Equal(300, now.next_free_coin_in_second);
        Assert.Equal(1, free().coin);
        // Moving the server clock 301 seconds ahead, just past the wait, makes the next call grant
        // a second coin; the finally restores the real clock for other tests.
        GameServerApp.Now = () => DateTime.UtcNow.AddSeconds(301);
        try
        {
            Assert.Equal(2, free().coin);
        }
        finally
        {
            GameServerApp.Now = () => DateTime.UtcNow;
        }

        // At 5 coins or more there is nothing to wait for.
        Assert.Equal(5, Ok<GET_WatchAds.Response>(c => APIConnector.Get_WatchAds(c)).data.coin);
        // The 2 free coins plus the ad's 5 make 7, and at 5 or more the wait is 0.
        FreeCoinInfo enough = free();
        Assert.Equal(7, enough.coin);
        Assert.Equal(0, enough.next_free_coin_in_second);

        string friend = NewEmail();
        string friendId = Register(friend).user.id.ToString();
        Ok<BaseResponse>(c => APIConnector.Post_SendCoinWatchAds(friendId, c));
        Assert.Equal(5, CoinsOf(friend, "pw"));
    }

    [Fact]
    public void DeadServerIsAnErrorAndTheProbeShowsNoConnection()
    {
        Run("scene scn_login");
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // ClosedPortUrl points the client at a port nothing listens on, so the request fails to
        // connect: IsError is set and there is no Message.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", ClosedPortUrl());
        try
        {
            MessageWrapper answer = Call(c => APIConnector.Get_ListCountry(c));
            Assert.True(answer.IsError);
            Assert.False(answer.IsSuccess);
            Assert.Null(answer.Message);
            // Given only the error flag, ShowError shows the no-connection popup; waiting 0.1 lets
            // it appear before the screen is read.
            APIConnector.ShowError(answer.IsError);
            Assert.Contains("PopupNotification/Message: No internet connection.", Run("wait 0.1", "screen"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        }
    }

    [Fact]
    public void UnknownTokenEndsTheSessionWhoseButtonLogsOut()
    {
        SignUpAndLogin();
        Run("scene scn_login");
        // A cached login is stored so the logout below can be seen removing it; the server does
        // not know the token "expired" and answers status 2.
        PlayerPrefs.SetString(CacheUserInfoLogin.NAME_CACHE, "{\"username\":\"a\"}");
        UserInformation.Instance.UserData.token = "expired";
        MessageWrapper answer = Call(c => APIConnector.Get_Notifications(1, c));
        Assert.Equal(2, answer.Message.status);

        APIConnector.ShowError(answer.IsError, answer.Message.status, answer.Message.errors);
        Assert.Contains("PopupNotification/Message: Your session has ended.", Run("screen"));
        Assert.True(GameConst.isLogin);
        PopupControl shown = PopupControl.Instance;
        int signOuts = PlayGamesPlatform.Instance.SignOutCount;

        Run("click PopupNotification.OnClickButton", "wait 0.1");
        Assert.False(GameConst.isLogin);
        Assert.False(PlayerPrefs.HasKey(CacheUserInfoLogin.NAME_CACHE));
        Assert.Equal(signOuts + 1, PlayGamesPlatform.Instance.SignOutCount);
        Assert.Equal("scn_login", EngineLoop.ActiveScene);
        // Compared with == rather than Assert.Null, so UnityEngine.Object's equality decides,
        // which in Unity counts a destroyed popup as null.
        Assert.True(shown == null);
    }

    [Fact]
    public void OldVersionShowsTheNewVersionPopup()
    {
        Run("scene scn_login");
        // Port 0 lets the system pick a free port, read back from Urls; this server expects
        // version 9.9.9, so it answers the client's older version with status 3.
        WebApplication strict = GameServerApp.Start("http://127.0.0.1:0", "9.9.9");
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", strict.Urls.First() + "/");
        try
        {
            MessageWrapper answer = Call(c => APIConnector.Get_ListCountry(c));
            Assert.False(answer.IsSuccess);
            Assert.Equal(3, answer.Message.status);
            APIConnector.ShowError(answer.IsError, answer.Message.status, answer.Message.errors);
            Assert.Contains("PopupNewVersion/Message: A new version", Run("screen"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
            strict.StopAsync().GetAwaiter().GetResult();
            strict.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }

    [Fact]
    public void SharesPastTheDailyLimitAreRefusedWithTheirText()
    {
        SignUpAndLogin();
        Run("scene scn_login");
        // Five Snapchat shares fill the day's allowance; the sixth is refused with 4006, which
        // ShowError turns into the share-limit message.
        for (int i = 0; i < 5; i++)
        {
            Ok<BaseResponse>(c => APIConnector.Get_ShareImageSuccessSnapchat(c));
        }
        MessageWrapper answer = Call(c => APIConnector.Get_ShareImageSuccessSnapchat(c));
        Assert.Equal(new[] { 4006 }, answer.Message.errors);
        APIConnector.ShowError(answer.IsError, answer.Message.status, answer.Message.errors);
        Assert.Contains("PopupNotification/Message: You have reached today's share limit.", Run("screen"));

        // A clock one day ahead starts a new day's allowance, so the same share is accepted again.
        GameServerApp.Now = () => DateTime.UtcNow.AddDays(1);
        try
        {
            Ok<BaseResponse>(c => APIConnector.Get_ShareImageSuccessSnapchat(c));
        }
        finally
        {
            GameServerApp.Now = () => DateTime.UtcNow;
        }
    }

    [Fact]
    public void TestApiSignsInThenChangesThePasswordTwoSecondsLater()
    {
        // Call, not Ok, so the test goes on even when the server refuses because the address is
        // already registered.
        Call(c => APIConnector.Post_Register("abc123@gmail.com", "testapi", "123456", "", "0900000001", "12/12/2012", 1, "VN", c));
        Run("scene scn_login");
        new GameObject("TestAPI").AddComponent<TestAPI>();
        // TestAPI signs in within the first 1.9 seconds but changes the password only after 2, so
        // the extra 0.2 crosses that point.
        string first = Run("wait 1.9");
        Assert.Contains("Signed in.", first);
        Assert.Equal("abc123@gmail.com", UserInformation.Instance.UserData.user.email);
        Assert.DoesNotContain("Password changed.", first);
        Assert.Contains("Password changed.", Run("wait 0.2"));
    }
}
