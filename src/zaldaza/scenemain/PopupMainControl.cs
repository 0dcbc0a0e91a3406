/*
 * Gives other scripts one shared way to reach the main scene's popups and UI bar through a lazily
 * found singleton. When the scene starts, it initialises ConfigManager and then calls StartGetCoin
 * on its instance.
 */
using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// The main scene's popups; when the scene starts it starts the coin config.
    /// </summary>
    public class PopupMainControl : MonoBehaviour
    {
        private static PopupMainControl instance;

        public static PopupMainControl Instance
        {
            get
            {
                if (instance == null)
                {
                    // The scene is searched only while nothing is cached. If no PopupMainControl
                    // exists, the cache stays null, Instance returns null and the next access
                    // searches again.
                    instance = FindObjectOfType<PopupMainControl>();
                }
                return instance;
            }
        }

        public UIMain uiMain;
        public PopupHome popupHome;
        public PopupSlideItem popupSlideItem;
        public PopupGetMoreCoin popupGetMoreCoin;
        public PopupShareFriendsNew popupShareFriendNew;
        public PopupIAP popupBuyIt;
        public PopupBase popupRedeemit;
        public PopupBase popupChooseLevel;
        public PopupBase popupLocation;
        public PopupTop popupTop;
        public PopupEarnItAndSend popupEarnItAndSend;

        void Start()
        {
            ConfigManager.Init();
            ConfigManager.Instance.StartGetCoin();
        }
    }
}
