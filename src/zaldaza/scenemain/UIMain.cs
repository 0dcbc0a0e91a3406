using UnityEngine;

namespace zaldaza.scenemain
{
    /// <summary>
    /// The bar shown with the home popup.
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
    }
}
