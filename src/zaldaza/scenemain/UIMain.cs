using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// The bar shown with the home popup; its coin button opens get more coins.
    /// </summary>
    public class UIMain : MonoBehaviour
    {
        public void ShowMain()
        {
            gameObject.SetActive(true);
        }

        public void HideMain()
        {
            gameObject.SetActive(false);
        }

        public void OnClickCoin()
        {
            PopupMainControl.Instance.popupGetMoreCoin.Show();
            PopupMainControl.Instance.popupHome.Hide();
        }
    }
}
