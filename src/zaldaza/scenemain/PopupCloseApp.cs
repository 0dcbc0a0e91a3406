/*
 * Fills a yes/no confirm dialog and stores the yes action. The static isStop is true only while
 * the dialog's object is active.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    /// <summary>
    /// Asks before the app closes; while it shows, the back key of the other popups does nothing.
    /// </summary>
    public class PopupCloseApp : PopupBase
    {
        /// <summary>
        /// Shared by all instances and read elsewhere as the flag to ignore the back key.
        /// </summary>
        public static bool isStop;

        [SerializeField]
        private Text txtTitle;
        [SerializeField]
        private Text txtMessage;
        [SerializeField]
        private Text txtYes;
        [SerializeField]
        private Text txtNo;

        private UnityAction onYes;

        public void Show(string title, string msg, string yes, string no, UnityAction onYes)
        {
            txtTitle.text = title;
            txtMessage.text = msg;
            txtYes.text = yes;
            txtNo.text = no;
            this.onYes = onYes;
            Show();
        }

        public override void OnEnable()
        {
            // Unity calls this on activation, so isStop turns true as soon as Show activates the
            // object.
            isStop = true;
        }

        public override void OnDisable()
        {
            isStop = false;
        }

        public void OnClickYes()
        {
            // Hiding first runs OnDisable, which clears isStop before onYes runs. onYes must not
            // be null.
            Hide();
            onYes();
        }

        public void OnClickNo()
        {
            Hide();
        }
    }
}
