/*
 * Shows a friend-invite popup built on PopupBase. Start fills six labels with localized strings
 * looked up by numeric key. The invite action only writes a log line, and Show and Hide defer
 * entirely to the base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    public class PopupFriendIt : PopupBase
    {
        [SerializeField] Text txtTitle;
        [SerializeField] Text txtDesTitle;
        [SerializeField] Text txtSearch;
        [SerializeField] Text txtSelectAll;
        [SerializeField] Text txtInvite;
        [SerializeField] Text txtCancel;

        /// <summary>
        /// load du lieu
        /// </summary>
        void LoadLocalizationUI()
        {
            // Runs only from Start and does not subscribe to language changes, so these labels
            // keep the language that was active at that moment.
            txtTitle.text = Localization.Get(2015);
            txtDesTitle.text = Localization.Get(2020);
            txtSearch.text = Localization.Get(2032);
            txtSelectAll.text = Localization.Get(2033);
            txtInvite.text = Localization.Get(2071);
            txtCancel.text = Localization.Get(2023);
        }

        // Use this for initialization
        void Start()
        {
            LoadLocalizationUI();
        }

        /// <summary>
        /// mời bạn bè
        /// </summary>
        public void FriendIt()
        {
            Debug.Log("Invite It");
        }

        /// <summary>
        /// show giao dien
        /// </summary>
        public override void Show()
        {
            base.Show();
        }

        /// <summary>
        /// An giao dien
        /// </summary>
        public override void Hide()
        {
            base.Hide();
        }
    }
}
