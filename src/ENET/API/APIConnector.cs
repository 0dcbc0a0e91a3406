/*
 * Gives the game one static entry point per server call. Each wrapper fills a request object from
 * its arguments and hands it to the shared APICall. APICall's coroutine serializes the request to
 * JSON, encrypts it, sends it with an x-version header (plus a bearer token for most calls),
 * decrypts the reply and passes it to the callback as a MessageWrapper. Every call goes through
 * the lazily created singleton, so the first call also creates the persistent handler object that
 * runs the coroutines. ShowError and Logout are the shared reaction to failed replies, and one of
 * ShowError's popups leads to Logout.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ENET.API
{
	public partial class APIConnector
	{
		/// <summary>
		/// Singleton instance; it stays null until Instance is first read.
		/// </summary>
		private static APIConnector conn = null;
		/// <summary>
		/// Shared request runner. Its constructor creates a GameObject kept across scene loads with
		/// a Handler component, and every call's coroutine runs on that component.
		/// </summary>
		private APICall api;

		/// <summary>
		/// Private, so instances only come from Instance; building one also builds an APICall and
		/// its handler GameObject.
		/// </summary>
		private APIConnector()
		{
			api = new APICall();
		}

		public static APIConnector Instance
		{
			get
			{

				// Lazy creation on first access. This creates a Unity GameObject, so the first
				// read of Instance has to happen on Unity's main thread.
				if(conn == null)
				{
					conn = new APIConnector();
				}

				return conn;
			}
		}

		/// <summary>
		/// The checks run in order and the first match returns. A network error starts a
		/// connectivity check, status 2 and status 3 each get their own popup, and anything else
		/// shows a generic notification.
		/// </summary>
		public static void ShowError(bool isNetworkError, int status = 0, int[] errors = null)
		{			
			if(isNetworkError)
			{
				// Check_NetWork fetches a well-known page and shows one of two localized
				// notifications depending on whether that fetch fails. A network error therefore
				// only produces a popup after this second request completes.
				Instance.api.Check_NetWork();
				return;
			}
			if(status == 2)
			{
				// Logout is passed as this notification's callback, which is the only path in this
				// file that ends the session.
				PopupControl.Instance.ShowNotification(Localization.Get(2004), Localization.Get(3005), Localization.Get(1024), Logout);
				return;
			}
			if (status == 3)
			{
				PopupControl.Instance.PopupNewVersion();
				return;
			}

			// Fallback text used when errors is null; it is a literal, not a localized string.
			string sError = "Request error";

			// Only the first code is localized and shown; for errors {a, b} only the text for a
			// appears.
			if(errors != null)
				sError = Localization.Get(errors[0]);

			PopupControl.Instance.ShowNotification(Localization.Get(2004), sError, Localization.Get(1024));
		}

		/// <summary>
		/// Ends the session locally: clears the login flag and the cached login key, asks the
		/// social layer to log out, then loads the login scene.
		/// </summary>
		public static void Logout()
		{
			GameConst.isLogin = false; //Logout
			PlayerPrefs.DeleteKey(CacheUserInfoLogin.NAME_CACHE);
			// Saving before the scene switch writes the key deletion to storage right away instead
			// of leaving it pending.
			PlayerPrefs.Save();
			
			SocialManager.ISocial.Logout();

			// The load is asynchronous, so Logout returns before the login scene is active.
			SceneManager.LoadSceneAsync(GameConst.NAME_SCENE_LOGIN);
		}



		/// <summary>
		/// Registration sends no Authorization header. WWWPostRegister fills device_id from the
		/// "firebaseKey" preference, or with a single space when that preference is empty.
		/// </summary>
		public static void Post_Register(string email, string fullname, string password, string avatar, string mobile, string dob, int gender, string country_code, OnWWWCallback callback)
		{
			POST_Register.Request request = new POST_Register.Request ();
			request.email = email;
			request.fullname = fullname;
			request.password = password;
			request.avatar = avatar;
			request.mobile = mobile;
			request.dob = dob;
			request.gender = gender;
			request.country_code = country_code;

			// Takes the stored "language" preference name, defaulting to English's enum name, and
			// converts it to an int with GameConst.LanguageToInt.
			request.language = GameConst.LanguageToInt(PlayerPrefs.GetString("language", Language.English.ToString()));
			Instance.api.POST_Register (request, callback);
		}

		/// <summary>
		/// Post login
		/// </summary>
		/// <param name="email">Email.</param>
		/// <param name="password">Password.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_Login(string email, string password, OnWWWCallback callback)
		{
			POST_Login.Request request = new POST_Login.Request ();
			request.email = email;
			request.password = password;

			request.language = GameConst.LanguageToInt(PlayerPrefs.GetString("language", Language.English.ToString()));

			// WWWPostLogin sets device_id and language again itself and picks the endpoint from
			// the LoginType; Email goes to api/login.
			Instance.api.POST_Login (request, LoginType.Email, callback);
		}

		/// <summary>
		/// Posts the login facebook.
		/// </summary>
		/// <param name="token">Token.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_LoginFacebook(string token, OnWWWCallback callback)
		{
			// Social logins send only the provider token from here. The language and device_id
			// fields are still filled in by WWWPostLogin before sending, and this request goes to
			// api/login-facebook.
			POST_Login.Request request = new POST_Login.Request ();
			request.token = token;

			Instance.api.POST_Login (request, LoginType.Facebook, callback);
		}

		/// <summary>
		/// Posts the login twitter.
		/// </summary>
		/// <param name="access_token">Access token.</param>
		/// <param name="access_token_secret">Access token secret.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_LoginTwitter(string access_token, string access_token_secret, OnWWWCallback callback)
		{
			// Twitter needs both the access token and its secret; the request goes to
			// api/login-twitter.
			POST_Login.Request request = new POST_Login.Request ();
			request.access_token = access_token;
			request.access_token_secret = access_token_secret;

			Instance.api.POST_Login (request, LoginType.Twitter, callback);
		}

		/// <summary>
		/// Posts the login google plus.
		/// </summary>
		/// <param name="token">Token.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_LoginGooglePlus(string token, OnWWWCallback callback)
		{
			POST_Login.Request request = new POST_Login.Request ();
			request.token = token;

			Instance.api.POST_Login (request, LoginType.Google, callback);
		}

		/// <summary>
		/// Posts the forgot password.
		/// </summary>
		/// <param name="email">Email.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_ForgotPassword(string email, OnWWWCallback callback)
		{
			POST_ForgotPassword.Request request = new POST_ForgotPassword.Request ();
			request.email = email;

			Instance.api.POST_ForgotPassword (request, callback);
		}

		/// <summary>
		/// Posts Language
		/// </summary>
		/// <param name="language"> language value in int (UK, UAE)</param>
		/// <param name="callback"></param>
		public static void Post_Language(int language, OnWWWCallback callback)
		{
			// Unlike registration and login, this call carries the bearer token, so the user data
			// in UserInformation must already hold a token.
			POST_UpdateLanguage.Request request = new POST_UpdateLanguage.Request ();
			request.language = language;

			Instance.api.POST_UpdateLanguage (request, callback);
		}

		/// <summary>
		/// Posts the reset password.
		/// </summary>
		/// <param name="token">Token.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_ResetPassword(string token, OnWWWCallback callback)
		{
			POST_ResetPassword.Request request = new POST_ResetPassword.Request ();
			request.token = token;

			Instance.api.POST_ResetPassword (request, callback);
		}

		/// <summary>
		/// Posts the change password.
		/// </summary>
		/// <param name="current_password">Current password.</param>
		/// <param name="new_password">New password.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_ChangePassword(string current_password, string new_password, OnWWWCallback callback)
		{
			POST_ChangePassword.Request request = new POST_ChangePassword.Request ();
			request.current_password = current_password;
			request.new_password = new_password;

			Instance.api.POST_ChangePassword (request, callback);
		}

		/// <summary>
		/// Posts the change country.
		/// </summary>
		/// <param name="country_code">Country code.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_ChangeCountry(string country_code, OnWWWCallback callback)
		{
			POST_ChangeCountryCode.Request request = new POST_ChangeCountryCode.Request ();
			request.country_code = country_code;

			Instance.api.POST_ChangeCountryCode (request, callback);
		}

		/// <summary>
		/// Posts the send coin watch ads.
		/// </summary>
		/// <param name="friendId">Friend identifier.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_SendCoinWatchAds(string friendId, OnWWWCallback callback)
		{
			// The reply is parsed with POST_ChangeCountryCode.Response, so callbacks should read
			// the wrapper content as that type.
			POST_SendCoinWatchAds.Request request = new POST_SendCoinWatchAds.Request ();
			request.friend_id = friendId;

			Instance.api.POST_SendCoinWatchAds (request, callback);
		}


		/// <summary>
		/// Gets the list category.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public static void Get_ListCategory(OnWWWCallback callback)
		{
			GET_ListCategory.Request request = new GET_ListCategory.Request ();

			Instance.api.GET_ListCategory (request, callback);
		}

		/// <summary>
		/// The category id is appended to the query as given; for example, "12" gives
		/// api/product-by-category?id=12.
		/// </summary>
		public static void Get_ProductByCategory(string categoryId, OnWWWCallback callback)
		{
			GET_ProductByCategory.Request request = new GET_ProductByCategory.Request ();
			request.id = categoryId;

			Instance.api.GET_ProductByCategory (request, callback);
		}

		/// <summary>
		/// Gets the watch ads.
		/// </summary>
		/// <param name="callback">Callback.</param>
		public static void Get_WatchAds(OnWWWCallback callback)
		{
			GET_WatchAds.Request request = new GET_WatchAds.Request ();
			Instance.api.GET_WatchAds (request, callback);
		}


		public static void Get_ListCountry(OnWWWCallback callback)
		{
			GET_ListCountry.Request request = new GET_ListCountry.Request ();
			Instance.api.GET_ListCountry (request, callback);
		}

		/// <summary>
		/// Same pattern as the category lookup with code as the key; for example, "AE" gives
		/// api/product-by-country?code=AE.
		/// </summary>
		public static void Get_ProductByCountry(string country_code, OnWWWCallback callback)
		{
			GET_ProductByCountry.Request request = new GET_ProductByCountry.Request ();
			request.code = country_code;
			Instance.api.GET_ProductByCountry (request, callback);
		}

		public static void Get_ShareImageSuccess(OnWWWCallback callback)
		{
			GET_ShareImage.Request request = new GET_ShareImage.Request ();
			Instance.api.GET_ShareImage (request, callback);

		}
		public static void Get_ShareImageSuccessFacebook(OnWWWCallback callback)
		{
			GET_ShareImage.Request request = new GET_ShareImage.Request ();
			Instance.api.GET_ShareImageFacebook (request, callback);

		}
		public static void Get_ShareImageSuccessInstagram(OnWWWCallback callback)
		{
			GET_ShareImage.Request request = new GET_ShareImage.Request ();
			Instance.api.GET_ShareImageInstagram (request, callback);

		}

		public static void Get_ShareImageSuccessSnapchat(OnWWWCallback callback)
		{
			GET_ShareImage.Request request = new GET_ShareImage.Request ();
			Instance.api.GET_ShareImageSnapchat (request, callback);

		}

		public static void Get_ShareImageSuccessWhatapps(OnWWWCallback callback)
		{
			GET_ShareImage.Request request = new GET_ShareImage.Request ();
			Instance.api.GET_ShareImageWhatapps (request, callback);

		}

		public static void ConfirmEmail(string email, OnWWWCallback callback)
		{
			Confirm_Email.Request request = new Confirm_Email.Request ();
			request.email = email;
			Instance.api.ConfirmEmail (request, callback);
		}

		/// <summary>
		/// Sends the activation code in the encrypted body along with the token read from
		/// UserInformation, so that data has to be set before the call.
		/// </summary>
		public static void Activated(string strCode, OnWWWCallback callback)
		{
			Activated.Request request = new Activated.Request ();
			request.code = strCode;
			Instance.api.Activated (request, callback);
		}

		/// <summary>
		/// Takes no request object; the call to api/send-activated-code carries only the headers.
		/// </summary>
		public static void ResendCode(OnWWWCallback callback)
		{
			Instance.api.ResendCode (callback);
		}

		/// <summary>
		/// Both values go into the query string; for example, level 3 and product 7 give
		/// api/game/start?level=3&amp;product_id=7.
		/// </summary>
		public static void Action_StartLevel(int level, int product_id, OnWWWCallback callback)
		{
			ACTION_StartLevel.Request request = new ACTION_StartLevel.Request ();
			request.level = level;
			request.product_id = product_id;
			Instance.api.ACTION_StartLevel (request, callback);
		}

		/// <summary>
		/// WWWActionEndGame builds the URL from status alone and sends no body; for example, status
		/// 1 gives api/game/end?status=1.
		/// </summary>
		public static void Action_EndGame(int level, int status, OnWWWCallback callback)
		{
			ACTION_Endgame.Request request = new ACTION_Endgame.Request ();
			request.level = level;
			request.status = status;
			Instance.api.ACTION_EndGame (request, callback);
		}

		public static void Get_ShopItems(OnWWWCallback callback)
		{
			GET_ShopItem.Request request = new GET_ShopItem.Request ();
			Instance.api.GET_ShopItem (request, callback);
		}

		public static void Get_ClearNotify(OnWWWCallback callback)
		{
			GET_ClearNotify.Request request = new GET_ClearNotify.Request ();
			Instance.api.GET_ClearNotify (request, callback);
		}

		public static void Post_ConfirmIAP(string product_id, string token, OnWWWCallback callback)
		{
			POST_ConfirmIAP.Request request = new POST_ConfirmIAP.Request ();
			request.product_id = product_id;
			request.token = token;

			Instance.api.POST_ConfirmIAP (request, callback);
		}

		public static void Post_SendCoinIAP(string product_id, string token, string friend_id, OnWWWCallback callback)
		{
			POST_SendCoinIAP.Request request = new POST_SendCoinIAP.Request ();
			request.product_id = product_id;
			request.token = token;
			request.friend_id = friend_id;

			Instance.api.POST_SendCoinIAP (request, callback);
		}

		/// <summary>
		/// Posts the invite facebook.
		/// </summary>
		/// <param name="to">To.</param>
		/// <param name="myID">My identifier.</param>
		/// <param name="callback">Callback.</param>
		public static void Post_InviteFacebook(string[] to, string myID, OnWWWCallback callback)
		{
			// WWWPostInviteFacebook joins the to array into the comma-separated ids field before
			// serializing, so {"a","b"} becomes "a,b". The to array must not be null because its
			// Length is read.
			POST_InviteFacebook.Request request = new POST_InviteFacebook.Request ();
			request.id = to;
			request.facebook_id = myID;

			Instance.api.POST_InviteFacebook (request, callback);
		}

		/// <summary>
		/// Same joining as Post_InviteFacebook but posted to api/request-friends; the reply is
		/// parsed with POST_InviteFacebook.Response.
		/// </summary>
		public static void Post_RequestFacebook(string[] to, string myID, OnWWWCallback callback)
		{
			POST_RequestFacebook.Request request = new POST_RequestFacebook.Request ();
			request.id = to;
			request.facebook_id = myID;

			Instance.api.POST_RequestFacebook (request, callback);
		}


		/// <summary>
		/// The reply is parsed with POST_ResetPassword.Response, so callbacks should read the
		/// wrapper content as that type.
		/// </summary>
		public static void Post_ShippingDetails(string phone, OnWWWCallback callback)
		{
			POST_ShippingDetail.Request request = new POST_ShippingDetail.Request ();
			request.phone = phone;

			Instance.api.POST_ShippingDetail (request, callback);
		}

		/// <summary>
		/// Get_s the winner list.
		/// </summary>
		/// <returns>The winner list.</returns>
		/// <param name="iPage">I page.</param>
		public static void Get_WinnerList(int iPage, string token, OnWWWCallback callback)
		{
			// Unlike the other calls, the bearer token comes from this parameter rather than from
			// UserInformation. iPage is appended straight after "page=", so 2 gives
			// api/game/winners?page=2.
			GET_WinnerList.Request request = new GET_WinnerList.Request ();
			request.token = token;
			Instance.api.GET_WinnerList (iPage, request, callback);
		}

		public static void Get_Notifications(int page, OnWWWCallback callback)
		{
			GET_Notifications.Request request = new GET_Notifications.Request ();
			request.page = page;
			Instance.api.GET_Notifications (request, callback);

		}

		/// <summary>
		/// The id is appended to api/notifications/delete?id=, so 5 gives that path ending in id=5;
		/// the reply is parsed as GET_Notifications.Response.
		/// </summary>
		public static void Get_ClearOneNotify(int id, OnWWWCallback callback)
		{
			GET_ClearOneNotify.Request request = new GET_ClearOneNotify.Request ();
			request.id = id;
			Instance.api.GET_ClearOneNotify (request, callback);
		}

		/// <summary>
		/// All arguments go into one encrypted JSON body posted to api/user/info with the current
		/// user token.
		/// </summary>
		public static void Post_UpdateUserInfo(string fullname, string avatar, string mobile, string dob, int gender, string country_code, 
			string building_name, string street, string state, string zip_code, string phone, string landmark, string country, OnWWWCallback callback)
		{
			POST_UpdateUserInfo.Request request = new POST_UpdateUserInfo.Request ();
			request.fullname = fullname;
			request.avatar = avatar;
			request.mobile = mobile;
			request.dob = dob;
			request.gender = gender;
			request.country_code = country_code;
			request.building_name = building_name;
			request.street = street;
			request.state = state;
			request.zip_code = zip_code;
			request.phone = phone;
			request.landmark = landmark;

			request.country = country;
			Instance.api.POST_UpdateUserInfo (request, callback);
		}

		public static void Get_FreeCoin(OnWWWCallback callback)
		{
			GET_FreeCoin.Request request = new GET_FreeCoin.Request ();
			Instance.api.GET_FreeCoin (request, callback);
		}

		/// <summary>
		/// Posts the coupon as code to api/user/use-coupon. On failure the callback gets an
		/// unsuccessful wrapper with null content, and nothing is logged.
		/// </summary>
		public static void Check_RedeemIt(string coupon, OnWWWCallback callback)
		{
			POST_ConfirmCoupon.Request request = new POST_ConfirmCoupon.Request ();
			request.code = coupon;

			Instance.api.POST_ConfirmCoupon (request, callback);
		}
	}
}
