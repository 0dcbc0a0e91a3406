/*
 * Fills the popup's three texts, keeps the callback and shows the popup; the button hides it first
 * and only then runs the callback, if any.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    /// <summary>
    /// A message with one button; the button hides it and runs the callback.
    /// </summary>
    public class PopupNotification : PopupBase
    {
        [SerializeField]
        private Text txtTitle;
        [SerializeField]
        private Text txtMessage;
        [SerializeField]
        private Text txtButton;

        /// <summary>
        /// Each Show replaces this, so only the latest caller's callback runs; with null the button
        /// only hides the popup.
        /// </summary>
        private UnityAction callback;

        public void Show(string title, string msg, string btn, UnityAction cb)
        {
            txtTitle.text = title;
            txtMessage.text = msg;
            txtButton.text = btn;
            callback = cb;
            Show();
        }

        public void OnClickButton()
        {
            // Hiding first lets the callback reopen this popup with new texts without it being
            // hidden straight after.
            Hide();
            if (callback != null)
            {
                callback();
            }
        }
    }
}
