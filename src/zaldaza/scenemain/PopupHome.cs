/*
 * Home screen where the user picks a country and then a product card. The country index is
 * restored from PlayerPrefs per username and feeds a dropdown. It also drives Loading, which
 * fetches the country's products only when they differ from the cached GameConst.dataCountry and
 * otherwise redraws from the cache. The fetch callback stores the cards, the currency code and the
 * chosen index. ShowCard then lays out at most four buttons, and a click on one records the
 * product and opens level selection. New-winner events flash a cup icon, and language events
 * re-localize the labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ENET.API;
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    public class PopupHome : PopupBase
    {
        Coroutine coroutine;
        [SerializeField] List<CategoryButton> buttons;
        [SerializeField] Transform tfList;
        [SerializeField] Transform tfSound;
        [SerializeField] Text txtWonMore;
        [SerializeField] Text txtTitle;
        [SerializeField] Text txtTitle1;
        [SerializeField] CategoriesManager categories;
        [SerializeField] PopupNotification popupNotify;
        [SerializeField] DropDownConfig dropDownCountry;
        /// <summary>
        /// Index into GameConst.countrycodes for the selected country; it holds -1 only briefly in
        /// Start, before a fallback is picked.
        /// </summary>
        int valueCountry;
        /// <summary>
        /// Currency code shown in txtCode; it is first looked up from the country index, then
        /// replaced by the first fetched product's currency.
        /// </summary>
        string strCode = string.Empty;

        [SerializeField] Transform loadingObj;
        [SerializeField] Text txtNoti;
        [SerializeField] Text txtLocation;
        [SerializeField] Text txtCode;
        /// <summary>
        /// Set by the product callback to end the spinner loop in Loading.
        /// </summary>
        bool m_loadingDone;

        [SerializeField]TweenColor tweenCup;
        void OnEnable()
        {
            // Clears any notice left from an earlier visit; a redraw from the cache does not set
            // it again.
            txtNoti.text = string.Empty;
			PopupMainControl.Instance.uiMain.ShowMain ();
            base.OnEnable();
        }
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!PopupCloseApp.isStop)
                {
                    // On the home screen, Escape asks to quit the app, with QuitApp as the confirm
                    // callback, unless PopupCloseApp.isStop is set.
                    PopupControl.Instance.ShowConfirmClose("Hey!", Localization.Get(2170),
                        Localization.Get(2171), Localization.Get(2172),
                        GameManager.Instance.QuitApp);
                }
            }
        }
        // Use this for initialization
        void Start()
        {
            loadingObj.gameObject.SetActive(false);
            tweenCup.gameObject.SetActive(false);
            ConfigManager.Instance.OnNewWinner += ShowNewWinner;
            ConfigLocalization.Instance.OnLanguageChange += LoadLocalizationUI;
            // A saved choice wins. Without one, email users start from their account's country
            // code and other login types start from index 0.
            valueCountry = PlayerPrefs.GetInt("country" + GameConst.username, -1);
            if (valueCountry == -1)
            {
                if (GameConst.loginType == LoginType.Email)
                {
                    valueCountry = GameConst.GetIndexCountry(UserInformation.Instance.UserData.user.country_code);
                }
                else
                {
                    valueCountry = 0;
                }
            }
            LoadLocalizationUI();
            // Each option's value is its list index, the same index used for valueCountry and the
            // PlayerPrefs entry.
            for (int i = 0; i < GameConst.countrycodes.Count; i++)
            {
                DropDownOption option = new DropDownOption(i, GameConst.countrycodes[i].name, GameConst.countrycodes[i].code);
                dropDownCountry.CreateOption(option);
            }
            dropDownCountry.onClick = DropDownOptionChoose;
            dropDownCountry.SetValue(valueCountry);
            // Runs once at start; if the cache already holds this country, only ShowCard runs.
            StartCoroutine(Loading());
        }

        void ShowNewWinner(int a)
        {
            // isNewWin is cleared after showing, so the cup animation plays once per new win
            // however often the event fires or Show is called.
            if (ConfigManager.Instance.isNewWin)
            {
                ShowNewWin();
                ConfigManager.Instance.isNewWin = false;
            }
        }

        void OnFlagLoaded(Sprite spr)
        {
        }

        /// <summary>
        /// Chọn quốc gia
        /// </summary>
        /// <param name="iValue"></param>
        public void DropDownOptionChoose(int iValue)
        {
            // Picking a different country resets the saved level to 0; picking the same index
            // again keeps it.
            if (valueCountry != iValue)
            {
                GameConst.dataGame.currentLevel = 0;
            }
            valueCountry = iValue;
            // The currency is set from local data first, so the label updates before the request
            // returns.
            strCode = GameConst.GetCountryCurrency(valueCountry);
            SetCurrency();
            StartCoroutine(Loading());
        }

        /// <summary>
        /// La quay ngoai home
        /// </summary>
        /// <returns></returns>
        IEnumerator Loading()
        {
            // oldValueCountry is written only after a successful fetch, so a failed request leaves
            // it unchanged and the next call fetches again.
            if (GameConst.dataCountry.oldValueCountry != valueCountry)
            {
                m_loadingDone = false;
                loadingObj.gameObject.SetActive(true);
                loadingObj.rotation = Quaternion.identity;
                string country_code = GameConst.countrycodes[valueCountry].code;
                APIConnector.Get_ProductByCountry(country_code, OnWWWGetProductByCountryCallback);

                while (!m_loadingDone)
                {
                    // Turns the indicator at 30 degrees per second until the callback sets
                    // m_loadingDone; at 60 fps each frame turns it by 0.5 degrees.
                    yield return new WaitForEndOfFrame();
                    loadingObj.Rotate(0, 0, 30f * Time.deltaTime);
                }
                loadingObj.gameObject.SetActive(false);
            }
            else
            {
                // Waits one frame before redrawing from the cached cards.
                yield return null;
                ShowCard();
            }
        }

        /// <summary>
        /// On load data country
        /// </summary>
        /// <param name="wrapper"></param>
        void OnWWWGetProductByCountryCallback(MessageWrapper wrapper)
        {
            // Set before the success check so the spinner stops on failure as well.
            m_loadingDone = true;
            if (wrapper.IsSuccess)
            {
                GET_ProductByCountry.Response response = wrapper.Message as GET_ProductByCountry.Response;
                GameConst.dataCountry.cards = new List<ProductInfo>(response.data.products);
                if (response.data.products.Length > 0)
                {
                    // The first product's currency overrides the one looked up from the country
                    // index; with no products that earlier value stays.
                    strCode = response.data.products[0].currency;
                }
                GameConst.dataCountry.oldValueCountry = valueCountry;
                if (GameConst.dataCountry.cards.Count < 1)
                {
                    txtNoti.text = Localization.Get(2097);

                }
                else
                {
                    txtNoti.text = string.Empty;
                }
                SetCurrency();
                // The index is saved only here, and ShowCard reads it back from PlayerPrefs, so
                // the saved value and the drawn cards stay paired.
                PlayerPrefs.SetInt("country" + GameConst.username, valueCountry);
                ShowCard();

            }
            else
            {
                PopupControl.Instance.ShowNotification(Localization.Get(2004), Localization.Get(2098), Localization.Get(1024), null);
            }
        }
        void ShowCard()
        {
            // With no default given, GetInt returns 0 when nothing was saved for this username.
            valueCountry = PlayerPrefs.GetInt("country" + GameConst.username);
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].gameObject.SetActive(false);
            }
            // Shows at most four cards: with six products, indices 0 to 3 are drawn and the loop
            // breaks at 4. The buttons list needs at least as many entries as the cards shown.
            for (int i = 0; i < GameConst.dataCountry.cards.Count; i++)
            {
                if (i > 3)
                {
                    break;
                }
                buttons[i].Show(GameConst.dataCountry.cards[i], OnClickCard);
            }
        }

        /// <summary>
        /// Click chon so tien
        /// </summary>
        /// <param name="cardData"></param>
        void OnClickCard(ProductInfo cardData)
        {
            // The level resets to 0 when the product id or price changes, unless the level was
            // loaded at login.
            if (GameConst.iProduct != cardData.id || GameConst.iValue != cardData.price)
            {
                if (!GameConst.dataGame.isLoadCurrentLevelLogin)
                {
                    GameConst.dataGame.currentLevel = 0;
                }
            }
            GameConst.iProduct = cardData.id;
            GameConst.iValue = cardData.price;

            PopupMainControl.Instance.popupChooseLevel.Show();
            Hide();
        }

        /// <summary>
        /// Hien thi popup
        /// </summary>
        public override void Show()
        {
            GameConst.isShowLevel = false;
            base.Show();
            loadingObj.gameObject.SetActive(false);
            // The argument is ignored; the call only checks the pending new-win flag each time the
            // screen is shown.
            ShowNewWinner(0);
        }

        /// <summary>
        /// Hien thi quoc gia
        /// </summary>
        public void OnClickPosition()
        {
            PopupMainControl.Instance.popupLocation.Show();
            Hide();
        }

        /// <summary>
        /// Hien thi item
        /// </summary>
        public void OnClickItem()
        {
            PopupMainControl.Instance.popupSlideItem.Show();
            Hide();
        }

        /// <summary>
        /// Ham xử lý chọn lua category
        /// </summary>
        /// <param name="categoryId"></param>
        public void OnCategoryClick(int categoryId)
        {
            // The id is sent as a string, and the results arrive in OnLoadProductCompleted.
            APIConnector.Get_ProductByCategory(categoryId.ToString(), OnLoadProductCompleted);
        }

        /// <summary>
        /// hien thi product theo category
        /// </summary>
        /// <param name="msg"></param>
        void OnLoadProductCompleted(ENET.API.MessageWrapper msg)
        {
            if (msg.IsSuccess)
            {
                GET_ProductByCategory.Response response = msg.Message as GET_ProductByCategory.Response;
                // An empty category shows a local notification and keeps the home screen open.
                // Otherwise the slide popup is shown before its products are loaded.
                if (response.data.products.Length == 0)
                {
                    popupNotify.Show(Localization.Get(2100), Localization.Get(2101), Localization.Get(1024), null);
                }
                else
                {
                    PopupMainControl.Instance.popupSlideItem.Show();
                    PopupMainControl.Instance.popupSlideItem.LoadProductByCategory(response.data.products);
                    Hide();
                }

            }
            else
            {
                Debug.LogError("Can't load list products");
                PopupControl.Instance.ShowNotification(Localization.Get(2004), Localization.Get(2098), Localization.Get(1024), null);
            }
        }

        /// <summary>
        /// Hien thi danh sach winner
        /// </summary>
        public void OnClickShowWinners()
        {
            PopupMainControl.Instance.popupTop.Show(true);
            Hide();
        }

        /// <summary>
        /// Hien thi popup nhac
        /// </summary>
        public void OnClickSound()
        {
            PopupControl.Instance.ShowPopupMusic();
        }

        /// <summary>
        /// Hien thi winner 
        /// </summary>
        void ShowNewWin()
        {
            // Stopping the running coroutine restarts the three-second display, so an earlier run
            // cannot hide the cup early.
            if (coroutine != null)
                StopCoroutine(coroutine);
            coroutine = StartCoroutine(Wait());
        }

        IEnumerator Wait()
        {
            tweenCup.gameObject.SetActive(true);
            tweenCup.enabled = true;
            // Alpha ping-pongs between 1 and 0.3 with a 0.8-second duration, so in the 3 seconds
            // before hiding it makes about 3.75 one-way passes.
            tweenCup.from = new Color(1, 1, 1, 1f);
            tweenCup.to = new Color(1, 1, 1, 0.3f);
            tweenCup.duration = 0.8f;
            tweenCup.style = UITweener.Style.PingPong;
            tweenCup.PlayForward();
            yield return new WaitForSeconds(3f);
            tweenCup.gameObject.SetActive(false);
        }

        /// <summary>
        /// An giao dien
        /// </summary>
        public override void Hide()
        {
			// Hides the main UI that OnEnable showed.
			PopupMainControl.Instance.uiMain.HideMain ();
            base.Hide();
        }

        void OnDestroy()
        {
            ConfigManager.Instance.OnNewWinner -= ShowNewWinner;
            ConfigLocalization.Instance.OnLanguageChange -= LoadLocalizationUI;
        }

        /// <summary>
        /// Load du lieu
        /// </summary>
        void LoadLocalizationUI()
        {
            txtWonMore.text = Localization.Get(2001);
            txtTitle.text = Localization.Get(2000);
            txtTitle1.text = Localization.Get(2072);
            txtLocation.text = Localization.Get(2179);
            // SetCurrency is called here so the currency line is retranslated along with the other
            // labels.
            SetCurrency();
            ConfigLocalization.Instance.Format(null, tfList);
            ConfigLocalization.Instance.Format(null, txtWonMore.transform);
            ConfigLocalization.Instance.Format(null, tfSound);
        }

        /// <summary>
        /// SEt tien te
        /// </summary>
        void SetCurrency()
        {
            // For Arabic, the code and the localized text are joined as two colored rich-text
            // spans, with the code first. Other languages insert the code into the {0} slot of the
            // localized format.
            if (ConfigLocalization.Instance.language == Language.Arabic.ToString())
            {
                txtCode.text = " <color=#90298BFF>" + strCode + "</color> <color=#323232FF>" + Localization.Get(2180) + "</color>";
            }
            else
            {
                txtCode.text = string.Format(Localization.Get(2180), strCode);
            }
        }
    }
}
