using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
			#if UNITY_ADS
using UnityEngine.Advertisements;
			#endif
namespace ENET.API
{
	/// <summary>
	/// API call.
	/// </summary>
	public partial class APIConnector
	{
		public class APICall
		{
			public const string URL_SERVER = "https://game-server.example/";

			/// <summary>
			/// The API POS t_ INVITEFACEBOOK.
			/// </summary>
			private const string API_POST_INVITEFACEBOOK = "api/invite-friends";
			/// <summary>
			/// The API POST REQUESTFACEBOOK.
			/// </summary>
			private const string API_POST_REQUESTFACEBOOK = "api/request-friends";

			/// <summary>
			/// The API POS t_ REGISTER.
			/// </summary>
			private const string API_POST_REGISTER = "api/register";
			/// <summary>
			/// The API POS t_ LOGIN.
			/// </summary>
			private const string API_POST_LOGIN = "api/login";
			/// <summary>
			/// The API POS t_ LOGI n_ FACEBOOK.
			/// </summary>
			private const string API_POST_LOGIN_FACEBOOK = "api/login-facebook";
			/// <summary>
			/// The API POS t_ LOGI n_ TWITTER.
			/// </summary>
			private const string API_POST_LOGIN_TWITTER = "api/login-twitter";
			/// <summary>
			/// The API POS t_ LOGI n_ GOOGLE.
			/// </summary>
			private const string API_POST_LOGIN_GOOGLE = "api/login-google";
			/// <summary>
			/// The API POS t_ FORGO t_ PASSWORD.
			/// </summary>
			private const string API_POST_FORGOTPASSWORD = "api/forgot-password";
			/// <summary>
			/// The API POS t_ UPDAT e_ LANGUAGE.
			/// </summary>
			private const string API_POST_UPDATELANGUAGE = "api/user/language";
			/// <summary>
			/// The API POS t_ RESE t_ PASSWORD.
			/// </summary>
			private const string API_POST_RESETPASSWORD = "api/reset-password";
			/// <summary>
			/// The API POS t_ CHANG e_ PASSWORD.
			/// </summary>
			private const string API_POST_CHANGEPASSWORD = "api/user/change-password";
			/// <summary>
			/// The API POS t_ CHANG e_ COUNTRY.
			/// </summary>
			private const string API_POST_CHANGECOUNTRY = "api/user/change-country";
			/// <summary>
			/// The API POS t_ SEN d_ COI n_ ADS.
			/// </summary>
			private const string API_POST_SENDCOINADS = "api/send-coin/ads";

			/// <summary>
			/// The API GE t_ LIS t_ CATEGORY.
			/// </summary>
			private const string API_GET_LISTCATEGORY = "api/category";
			/// <summary>
			/// The API GE t_ PRODUC t_ BY_ CATEGORY.
			/// </summary>
			private const string API_GET_PRODUCTBYCATEGORY = "api/product-by-category";
			/// <summary>
			/// The API GE t_ LIS t_ COUNTRY.
			/// </summary>
			private const string API_GET_LISTCOUNTRY = "api/country";
			/// <summary>
			/// The API GE t_ PRODUC t_ BY_ COUNTRY.
			/// </summary>
			private const string API_GET_PRODUCTBYCOUNTRY = "api/product-by-country";
			/// <summary>
			/// The API GE t_ SHAR e_ IMAGE.
			/// </summary>
			private const string API_GET_SHAREIMAGE = "api/share-facebook";
			/// <summary>
			/// The API ACTIO n_ STARTLEVEL.
			/// </summary>
			private const string API_ACTION_STARTLEVEL = "api/game/start";
			/// <summary>
			/// The API ACTIO n_ ENDGAME.
			/// </summary>
			private const string API_ACTION_ENDGAME = "api/game/end";
			/// <summary>
			/// The API GE t_ SHOP.
			/// </summary>
			private const string API_GET_SHOP = "api/shop";
			/// <summary>
			/// The API POS t_ CONFIRMIAP.
			/// </summary>
			private const string API_POST_CONFIRMIAP = "api/shop/buy";
			/// <summary>
			/// The API POS t_ SEN d_ COI n_ IAP.
			/// </summary>
			private const string API_POST_SENDCOINIAP = "api/send-coin/iap";
			/// <summary>
			/// The API POS t_ SHIPPIN g_ DETAIL.
			/// </summary>
			private const string API_POST_SHIPPINGDETAIL = "api/game/shipping-detail";
			/// <summary>
			/// The API GE t_ WINNERLIST.
			/// </summary>
			private const string API_GET_WINNERLIST = "api/game/winners?page=";
			/// <summary>
			/// The API GE t_ NOTIFICATION.
			/// </summary>
			private const string API_GET_NOTIFICATIONS = "api/notifications";
			/// <summary>
			/// The API POS t_ UPDAT e_ USE r_ INFO.
			/// </summary>
			private const string API_POST_UPDATEUSERINFO = "api/user/info";
			/// <summary>
			/// The API GE t_ FRE e_ COIN.
			/// </summary>
			private const string API_GET_FREE_COIN = "api/user/free-coin";
			/// <summary>
			/// The API GE t_ CLEA r_ DATA.
			/// </summary>
			private const string API_GET_CLEAR_DATA = "api/notifications/clear";
			/// <summary>
			/// The API GE t_ CLEA r_ DAT a_ ON e_ NOTI.
			/// </summary>
			private const string API_GET_CLEAR_ONE_NOTI = "api/notifications/delete?id=";

			/// <summary>
			/// The API GE t_ WATCHADS.
			/// </summary>
			private const string API_GET_WATCHADS = "api/watch-ads";

			/// <summary>
			/// The API POS t_ CONFIRM_E MAIL.
			/// </summary>
			private const string API_CONFIRM_EMAIL = "api/confirm-email";

			/// <summary>
			/// The API RESEND.
			/// </summary>
			private const string API_RESEND = "api/send-activated-code";
			/// <summary>
			/// The API ACTIVATED.
			/// </summary>
			private const string API_ACTIVATED = "api/activate";

			/// <summary>
			/// The API POST CONFIRM COUPON
			/// </summary>
			private const string API_POST_CONFIRM_COUPON = "api/user/use-coupon";

			/// <summary>
			/// Api Get Share Facebook By Game play 
			/// </summary>
			private const string API_GET_SHARE_FACEBOOK = "api/share-invite-facebook";

			/// <summary>
			/// Api Get Share Instagram By Game play 
			/// </summary>
			private const string API_GET_SHARE_INSTAGRAM = "api/share-instagram"; 

			/// <summary>
			/// Api Get Share Snapchat By Game play 
			/// </summary>
			private const string API_GET_SHARE_SNAPCHAT = "api/share-snapchat"; 

			/// <summary>
			/// Api Get Share Whatapps By Game play 
			/// </summary>
			private const string API_GET_SHARE_WHATAPPS = "api/share-whatapps";

			Handler handler;

			/// <summary>
			/// Initializes a new instance of the <see cref="ENET.API.APIConnector+APICall"/> class.
			/// </summary>
			public APICall()
			{
				GameObject go = new GameObject("____API_HANDLER____");
				UnityEngine.Object.DontDestroyOnLoad(go);
				handler = go.AddComponent<Handler>();
			}

			/// <summary>
			/// Template this instance.
			/// </summary>
			public void Template()
			{

			}

			public void Check_NetWork()
			{
				handler.StartCoroutine(pingGoogle());
			}

			private static IEnumerator pingGoogle() {

				using (WWW www = new WWW ("http://google.com"))
				{
					yield return www;
					if (www.error != null) {

						PopupControl.Instance.ShowNotification(Localization.Get(2004), Localization.Get(2122), Localization.Get(1024));
					}
					else {
						PopupControl.Instance.ShowNotification(Localization.Get(2004), Localization.Get(3044), Localization.Get(1024));
					}
				}
			}

			/// <summary>
			/// Posts the register.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_Register(POST_Register.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostRegister(request, callback));
			}

			IEnumerator WWWPostRegister(POST_Register.Request request, OnWWWCallback callback)
			{
				string firebaseKeyPush = PlayerPrefs.GetString("firebaseKey");
				if (!string.IsNullOrEmpty (firebaseKeyPush)) {
					request.device_id = firebaseKeyPush;
				} else {
					request.device_id = " ";
				}

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("x-version", GameConst.version);
                string url = URL_SERVER + API_POST_REGISTER;

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);
						POST_Register.Response response = JsonUtility.FromJson<POST_Register.Response> (jsonResponse);
						wrapper.SetContent (response, true);
						Debug.Log (response.message);
					} else {
						wrapper.SetContent (null, false);
						Debug.Log (w.error);
					}
					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the login.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="type">Type.</param>
			/// <param name="callback">Callback.</param>
			public void POST_Login(POST_Login.Request request, LoginType type, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostLogin(request, type, callback));
			}

			IEnumerator WWWPostLogin(POST_Login.Request request, LoginType type, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_POST_LOGIN;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("x-version", GameConst.version);
				string firebaseKeyPush = PlayerPrefs.GetString("firebaseKey");
				if (!string.IsNullOrEmpty (firebaseKeyPush)) {
					request.device_id = firebaseKeyPush;
				} else {
					request.device_id = " ";
				}
				request.language = GameConst.LanguageToInt(PlayerPrefs.GetString("language", Language.English.ToString()));
				if (type == LoginType.Email)
				{
					url = URL_SERVER + API_POST_LOGIN;
				}
				else if (type == LoginType.Facebook)
				{
					url = URL_SERVER + API_POST_LOGIN_FACEBOOK;
				}
				else if (type == LoginType.Twitter)
				{
					url = URL_SERVER + API_POST_LOGIN_TWITTER;
				}
				else if (type == LoginType.Google)
				{
					url = URL_SERVER + API_POST_LOGIN_GOOGLE;
				}

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty(w.error))
					{
						string jsonResponse = Encryptor.Decrypt (w.text);

						POST_Login.Response response = JsonUtility.FromJson<POST_Login.Response>(jsonResponse);

						wrapper.SetContent (response, true);
					}
					else
					{
						Debug.Log(w.text);
						wrapper.SetContent(null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the update language.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_UpdateLanguage(POST_UpdateLanguage.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostUpdateLanguage(request, callback));
			}

			IEnumerator WWWPostUpdateLanguage(POST_UpdateLanguage.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_UPDATELANGUAGE;

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);
						POST_UpdateLanguage.Response response = JsonUtility.FromJson<POST_UpdateLanguage.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the forgot password.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_ForgotPassword(POST_ForgotPassword.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostForgotPassword(request, callback));
			}

			IEnumerator WWWPostForgotPassword(POST_ForgotPassword.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_FORGOTPASSWORD;


				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);
						POST_ForgotPassword.Response response = JsonUtility.FromJson<POST_ForgotPassword.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the reset password.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_ResetPassword(POST_ResetPassword.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostResetPassword(request, callback));
			}

			IEnumerator WWWPostResetPassword(POST_ResetPassword.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_RESETPASSWORD;

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);
						POST_ResetPassword.Response response = JsonUtility.FromJson<POST_ResetPassword.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the change password.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_ChangePassword(POST_ChangePassword.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostChangePassword(request, callback));
			}

			IEnumerator WWWPostChangePassword(POST_ChangePassword.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_CHANGEPASSWORD;

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);
						POST_ChangePassword.Response response = JsonUtility.FromJson<POST_ChangePassword.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the change country code.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_ChangeCountryCode(POST_ChangeCountryCode.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostChangeCountryCode(request, callback));
			}

			IEnumerator WWWPostChangeCountryCode(POST_ChangeCountryCode.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_CHANGECOUNTRY;

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);
						POST_ChangeCountryCode.Response response = JsonUtility.FromJson<POST_ChangeCountryCode.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the send coin watch ads.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_SendCoinWatchAds(POST_SendCoinWatchAds.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostSendCoinWatchAds(request, callback));
			}

			IEnumerator WWWPostSendCoinWatchAds(POST_SendCoinWatchAds.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_SENDCOINADS;

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);
						POST_ChangeCountryCode.Response response = JsonUtility.FromJson<POST_ChangeCountryCode.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}



			/// <summary>
			/// Gets the list category.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ListCategory(GET_ListCategory.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetListCategory(request, callback));
			}

			IEnumerator WWWGetListCategory(GET_ListCategory.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_GET_LISTCATEGORY;

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ListCategory.Response response = JsonUtility.FromJson<GET_ListCategory.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the product by category.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ProductByCategory(GET_ProductByCategory.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetProductByCategory(request, callback));
			}

			IEnumerator WWWGetProductByCategory(GET_ProductByCategory.Request request, OnWWWCallback callback)
			{
				StringBuilder url = new StringBuilder (URL_SERVER + API_GET_PRODUCTBYCATEGORY);
				url.Append ("?").Append ("id=").Append (request.id);

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url.ToString(), null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ProductByCategory.Response response = JsonUtility.FromJson<GET_ProductByCategory.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the watch ads.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_WatchAds(GET_WatchAds.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetWatchAds(request, callback));
			}

			IEnumerator WWWGetWatchAds(GET_WatchAds.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(URL_SERVER + API_GET_WATCHADS, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_WatchAds.Response response = JsonUtility.FromJson<GET_WatchAds.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the list country.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ListCountry(GET_ListCountry.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetListCountry(request, callback));
			}

			IEnumerator WWWGetListCountry(GET_ListCountry.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				string url = URL_SERVER + API_GET_LISTCOUNTRY;

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ListCountry.Response response = JsonUtility.FromJson<GET_ListCountry.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the share image.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ShareImage(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetShareImage(request, callback));
			}

			IEnumerator WWWGetShareImage(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_GET_SHAREIMAGE;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ShareImage.Response response = JsonUtility.FromJson<GET_ShareImage.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
						Debug.Log (w.error);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the share image.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ShareImageFacebook(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetShareImageFacebook(request, callback));
			}

			IEnumerator WWWGetShareImageFacebook(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_GET_SHARE_FACEBOOK;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ShareImage.Response response = JsonUtility.FromJson<GET_ShareImage.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
						Debug.Log (w.error);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the share image.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ShareImageInstagram(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetShareImageInstagram(request, callback));
			}

			IEnumerator WWWGetShareImageInstagram(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_GET_SHARE_INSTAGRAM;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ShareImage.Response response = JsonUtility.FromJson<GET_ShareImage.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
						Debug.Log (w.error);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the share image.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ShareImageSnapchat(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetShareImageSnapchat(request, callback));
			}

			IEnumerator WWWGetShareImageSnapchat(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_GET_SHARE_SNAPCHAT;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ShareImage.Response response = JsonUtility.FromJson<GET_ShareImage.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
						Debug.Log (w.error);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the share image.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ShareImageWhatapps(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetShareImageWhatapps(request, callback));
			}

			IEnumerator WWWGetShareImageWhatapps(GET_ShareImage.Request request, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_GET_SHARE_WHATAPPS;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ShareImage.Response response = JsonUtility.FromJson<GET_ShareImage.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
						Debug.Log (w.error);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the product by country.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ProductByCountry(GET_ProductByCountry.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetProductByCountry(request, callback));
			}

			IEnumerator WWWGetProductByCountry(GET_ProductByCountry.Request request, OnWWWCallback callback)
			{
				StringBuilder url = new StringBuilder (URL_SERVER + API_GET_PRODUCTBYCOUNTRY);
				url.Append ("?").Append ("code=").Append (request.code);
				
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url.ToString(), null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						String jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ProductByCountry.Response response = JsonUtility.FromJson<GET_ProductByCountry.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Confirms the email.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void ConfirmEmail(Confirm_Email.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWConfirmEmail(request, callback));
			}

			private IEnumerator WWWConfirmEmail(Confirm_Email.Request request, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_CONFIRM_EMAIL;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);

						Confirm_Email.Response response = JsonUtility.FromJson<Confirm_Email.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Resends the code.
			/// </summary>
			/// <param name="callback">Callback.</param>
			public void ResendCode(OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWResendCode(callback));
			}

			private IEnumerator WWWResendCode(OnWWWCallback callback)
			{
				string url = URL_SERVER + API_RESEND;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						ResendCode.Response response = JsonUtility.FromJson<ResendCode.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			public void Activated(Activated.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine (WWWActivated (request, callback));
			}

			IEnumerator WWWActivated(Activated.Request request, OnWWWCallback callback)
			{
				string url = URL_SERVER + API_ACTIVATED;

				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Activated.Response response = JsonUtility.FromJson<Activated.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Actions the start level.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void ACTION_StartLevel(ACTION_StartLevel.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWActionStartLevel(request, callback));
			}

			IEnumerator WWWActionStartLevel(ACTION_StartLevel.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", string.Format ("Bearer {0}" ,UserInformation.Instance.UserData.token));
				headers.Add ("x-version", GameConst.version);

				StringBuilder url = new StringBuilder (URL_SERVER + API_ACTION_STARTLEVEL);
				url.Append ("?").Append ("level=").Append (request.level).Append ("&product_id=").Append (request.product_id);

				using (WWW w = new WWW(url.ToString(), null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						ACTION_StartLevel.Response response = JsonUtility.FromJson<ACTION_StartLevel.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Actions the end game.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void ACTION_EndGame(ACTION_Endgame.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWActionEndGame(request, callback));
			}

			IEnumerator WWWActionEndGame(ACTION_Endgame.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", string.Format ("Bearer {0}" ,UserInformation.Instance.UserData.token));
				headers.Add ("x-version", GameConst.version);

				StringBuilder url = new StringBuilder (URL_SERVER + API_ACTION_ENDGAME);
				url.Append ("?status=").Append (request.status);

				Debug.Log (url);

				using (WWW w = new WWW(url.ToString(), null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){


						string jsonResponse =Encryptor.Decrypt(w.text);
						Debug.Log(jsonResponse);

						ACTION_Endgame.Response response = JsonUtility.FromJson<ACTION_Endgame.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the shop item.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ShopItem(GET_ShopItem.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetShopItem(request, callback));
			}

			IEnumerator WWWGetShopItem(GET_ShopItem.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);

				string url = URL_SERVER + API_GET_SHOP;

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_ShopItem.Response response = JsonUtility.FromJson<GET_ShopItem.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the clear notify.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ClearNotify(GET_ClearNotify.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetClearNotify(request, callback));
			}

			IEnumerator WWWGetClearNotify(GET_ClearNotify.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_GET_CLEAR_DATA;

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse= Encryptor.Decrypt(w.text);
						Debug.Log(jsonResponse);

						GET_ClearNotify.Response response = JsonUtility.FromJson<GET_ClearNotify.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Process the confirm I.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_ConfirmIAP(POST_ConfirmIAP.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostConfirmIAP(request, callback));
			}

			IEnumerator WWWPostConfirmIAP(POST_ConfirmIAP.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_CONFIRMIAP;
				Debug.Log ("Confirm IAP at url " + url);
				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						POST_ConfirmIAP.Response response = JsonUtility.FromJson<POST_ConfirmIAP.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts Send Coin IAP.
			/// </summary>
			/// <param name="request"></param>
			/// <param name="callback"></param>
			public void POST_SendCoinIAP(POST_SendCoinIAP.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostSendCoinIAP(request, callback));
			}

			IEnumerator WWWPostSendCoinIAP(POST_SendCoinIAP.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_SENDCOINIAP;
				Debug.Log ("Send Coin IAP");
				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						POST_SendCoinIAP.Response response = JsonUtility.FromJson<POST_SendCoinIAP.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the invite facebook.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_InviteFacebook(POST_InviteFacebook.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostInviteFacebook(request, callback));
			}

			IEnumerator WWWPostInviteFacebook(POST_InviteFacebook.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_INVITEFACEBOOK;
				Debug.LogError (JsonUtility.ToJson (request));
				StringBuilder builder = new StringBuilder ();

				for (int i = 0; i < request.id.Length; i++) {
					if (i > 0) {
						builder.Append (",");
					}
					builder.Append (request.id[i]);
				}
				request.ids = builder.ToString ();
				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);
				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						POST_InviteFacebook.Response response = JsonUtility.FromJson<POST_InviteFacebook.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the request facebook.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_RequestFacebook(POST_RequestFacebook.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostRequestFacebook(request, callback));
			}

			IEnumerator WWWPostRequestFacebook(POST_RequestFacebook.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_REQUESTFACEBOOK;
				Debug.LogError (JsonUtility.ToJson (request));
				StringBuilder stringBuilder = new StringBuilder ();

				for (int i = 0; i < request.id.Length; i++) {
					if (i > 0) {
						stringBuilder.Append (",");
					}
					stringBuilder.Append (request.id[i]);
				}
				request.ids = stringBuilder.ToString ();
				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						POST_InviteFacebook.Response response = JsonUtility.FromJson<POST_InviteFacebook.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Posts the shipping detail.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_ShippingDetail(POST_ShippingDetail.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostShippingDetail(request, callback));
			}

			IEnumerator WWWPostShippingDetail(POST_ShippingDetail.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_SHIPPINGDETAIL;

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						POST_ResetPassword.Response response = JsonUtility.FromJson<POST_ResetPassword.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the winner list.
			/// </summary>
			/// <param name="idPage">Identifier page.</param>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_WinnerList(int idPage, GET_WinnerList.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetWinnerList(idPage, request, callback));
			}

			IEnumerator WWWGetWinnerList(int idPage, GET_WinnerList.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", string.Format ("Bearer {0}" ,request.token));
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_GET_WINNERLIST + idPage.ToString();

				using (WWW w = new WWW(url, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_WinnerList.Response response = JsonUtility.FromJson<GET_WinnerList.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the notifications.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_Notifications(GET_Notifications.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetNotifications(request, callback));
			}

			IEnumerator WWWGetNotifications(GET_Notifications.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", string.Format ("Bearer {0}" ,UserInformation.Instance.UserData.token));
				headers.Add ("x-version", GameConst.version);

				StringBuilder url = new StringBuilder (URL_SERVER + API_GET_NOTIFICATIONS);
				url.Append ("?page=").Append (request.page);

				using (WWW w = new WWW(url.ToString(), null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_Notifications.Response response = JsonUtility.FromJson<GET_Notifications.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the clear one notify.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_ClearOneNotify(GET_ClearOneNotify.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWGetClearOneNotify(request, callback));
			}

			IEnumerator WWWGetClearOneNotify(GET_ClearOneNotify.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", string.Format ("Bearer {0}" ,UserInformation.Instance.UserData.token));
				headers.Add ("x-version", GameConst.version);

				string strUrl = API_GET_CLEAR_ONE_NOTI + request.id;

				StringBuilder url = new StringBuilder (URL_SERVER + strUrl);

				using (WWW w = new WWW(url.ToString(), null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_Notifications.Response response = JsonUtility.FromJson<GET_Notifications.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}
			/// <summary>
			/// Posts the update user info.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_UpdateUserInfo(POST_UpdateUserInfo.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine(WWWPostUpdateUserInfo(request, callback));
			}
			IEnumerator WWWPostUpdateUserInfo(POST_UpdateUserInfo.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", string.Format ("Bearer {0}" ,UserInformation.Instance.UserData.token));
				headers.Add ("x-version", GameConst.version);

				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(URL_SERVER + API_POST_UPDATEUSERINFO, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						POST_UpdateUserInfo.Response response = JsonUtility.FromJson<POST_UpdateUserInfo.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Gets the free coin.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void GET_FreeCoin(GET_FreeCoin.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine (WWWGetFreeCoin (request, callback));
			}

			IEnumerator WWWGetFreeCoin(GET_FreeCoin.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", string.Format ("Bearer {0}" ,UserInformation.Instance.UserData.token));
				headers.Add ("x-version", GameConst.version);

				using (WWW w = new WWW(URL_SERVER + API_GET_FREE_COIN, null, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						GET_FreeCoin.Response response = JsonUtility.FromJson<GET_FreeCoin.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						Debug.Log (w.error);
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			/// <summary>
			/// Confirms the coupon.
			/// </summary>
			/// <param name="request">Request.</param>
			/// <param name="callback">Callback.</param>
			public void POST_ConfirmCoupon(POST_ConfirmCoupon.Request request, OnWWWCallback callback)
			{
				handler.StartCoroutine (WWWPostConfirmCoupon (request, callback));
			}

			IEnumerator WWWPostConfirmCoupon(POST_ConfirmCoupon.Request request, OnWWWCallback callback)
			{
				Dictionary<string, string> headers = new Dictionary<string, string> ();
				headers.Add ("Authorization", "Bearer " + UserInformation.Instance.UserData.token);
				headers.Add ("x-version", GameConst.version);
				string url = URL_SERVER + API_POST_CONFIRM_COUPON;
				Debug.Log ("Confirm counpon at url: " + url);
				string jsonRequest = JsonUtility.ToJson (request);

				string encryptJsonRequest = Encryptor.Encrypt (jsonRequest);
				byte[] formData = System.Text.Encoding.UTF8.GetBytes(encryptJsonRequest);

				using (WWW w = new WWW(url, formData, headers))
				{
					yield return w;

					MessageWrapper wrapper = new MessageWrapper();

					if (string.IsNullOrEmpty (w.error)){

						string jsonResponse = Encryptor.Decrypt (w.text);
						Debug.Log(jsonResponse);

						POST_ConfirmCoupon.Response response = JsonUtility.FromJson<POST_ConfirmCoupon.Response> (jsonResponse);
						wrapper.SetContent (response, true);
					} else {
						wrapper.SetContent (null, false);
					}

					if (callback != null)
						callback(wrapper);
				}
			}

			public class Handler : MonoBehaviour
			{

			}
		}
	}
}
