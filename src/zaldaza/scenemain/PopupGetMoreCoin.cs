/*
 * Menu popup listing ways to get more coins; each button opens another popup held by
 * PopupMainControl and then hides this one. Start subscribes to ConfigManager's countdown event
 * and ConfigLocalization's language event and draws the current values right away. OnDestroy
 * removes both subscriptions. The countdown line shows seconds only while the user holds fewer
 * than five coins. Escape and the Done button both return to the home popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    public class PopupGetMoreCoin : PopupBase
    {
        [SerializeField] Transform tfList;
        [SerializeField] Text txtTitle;
        [SerializeField] Text txtHoldIt1;
        [SerializeField] Text txtHoldIt2;
        [SerializeField] Text txtEarnIt1;
        [SerializeField] Text txtEarnIt2;
        [SerializeField] Text txtFriendIt1;
        [SerializeField] Text txtFriendIt2;
        [SerializeField] Text txtBuyIt1;
        [SerializeField] Text txtBuyIt2;
        [SerializeField] Text txtRequestIt1;
        [SerializeField] Text txtRequestIt2;
        [SerializeField] Text txtBtnDone;
        [SerializeField] Text textSeconds;

        Coroutine coroutine;

        // Use this for initialization
        void Start()
        {
            // Subscribing and then calling the handler at once makes the label correct before the
            // first countdown event arrives.
            ConfigManager.Instance.OnCountDownChange += ShowCountDown;
            ShowCountDown(ConfigManager.Instance.countDownCoin);
            ConfigLocalization.Instance.OnLanguageChange += LoadLocalizationUI;
            LoadLocalizationUI();
        }

        /// <summary>
        /// Writes the seconds first, then overrides them when the user has five or more coins: with
        /// v = 42 and 3 coins the label reads "42" beside key 2012; with 7 coins it reads "--"
        /// beside key 2146.
        /// </summary>
        void ShowCountDown(int v)
        {
            textSeconds.text = v.ToString();
            if (UserInformation.Instance.Coins >= 5)
            {
                txtHoldIt2.text = Localization.Get(2146);
                textSeconds.text = "--";
            }
            else
            {
                txtHoldIt2.text = Localization.Get(2012);
            }
        }

        /// <summary>
        /// hien thi panel
        /// </summary>
        public override void Show()
        {
            base.Show();
        }

        /// <summary>
        /// an popup
        /// </summary>
        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// show popup earn it
        /// </summary>
        public void ShowPopupEarnit()
        {
            // The earn, request and invite exits show an interstitial before switching popups; the
            // buy and done exits do not.
            AdmobControl.instance.showInterstitial();
            PopupMainControl.Instance.popupEarnItAndSend.Show(false, gameObject);
            Hide();
        }

        /// <summary>
        /// mua coin
        /// </summary>
        public void OnClickBuy()
        {
            PopupMainControl.Instance.popupBuyIt.Show();
            Hide();
        }

        /// <summary>
        /// gui request
        /// </summary>
        public void OnClickRequestIt()
        {
            AdmobControl.instance.showInterstitial();
            PopupMainControl.Instance.popupRedeemit.Show();
            Hide();
        }

        /// <summary>
        /// moi diem
        /// </summary>
        public void OnClickInviteIt()
        {
            AdmobControl.instance.showInterstitial();
            PopupMainControl.Instance.popupShareFriendNew.Show();
            Hide();
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape does nothing here while PopupCloseApp.isStop is set.
                if (!PopupCloseApp.isStop)
                {
                    OnClickDone();
                }
            }
        }

        /// <summary>
        /// hoan thanh
        /// </summary>
        public void OnClickDone()
        {
            PopupMainControl.Instance.popupHome.Show();
            Hide();
        }

        void OnDestroy()
        {
            // Removing both handlers keeps the singletons from calling ShowCountDown or
            // LoadLocalizationUI on this destroyed component.
            ConfigManager.Instance.OnCountDownChange -= ShowCountDown;
            ConfigLocalization.Instance.OnLanguageChange -= LoadLocalizationUI;
        }

        /// <summary>
        /// load du lieu
        /// </summary>
        void LoadLocalizationUI()
        {
            txtTitle.text = Localization.Get(2010);
            txtHoldIt1.text = Localization.Get(2011);
            // Sets the hold-it line to key 2012 whatever the coin count is; the coin-dependent
            // text from ShowCountDown comes back only on the next countdown event.
            txtHoldIt2.text = Localization.Get(2012);
            txtEarnIt1.text = Localization.Get(2013);
            txtEarnIt2.text = Localization.Get(2014);
            txtFriendIt1.text = Localization.Get(2015);
            txtFriendIt2.text = Localization.Get(2016);
            txtBuyIt1.text = Localization.Get(2017);
            txtBuyIt2.text = Localization.Get(2018);
            txtRequestIt1.text = Localization.Get(3050);
            txtRequestIt2.text = Localization.Get(3051);

            txtBtnDone.text = Localization.Get(2147);
            // Format is applied to everything under tfList, while the done button only has its
            // font replaced.
            ConfigLocalization.Instance.Format(null, tfList);
            txtBtnDone.font = ConfigLocalization.Instance.font;
        }
    }
}
