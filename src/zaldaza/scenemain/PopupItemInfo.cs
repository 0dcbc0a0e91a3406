/*
 * Fills the product's name, price with its currency, and quantity, then shows the popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    /// <summary>
    /// Details of one prize of the carousel.
    /// </summary>
    public class PopupItemInfo : PopupBase
    {
        [SerializeField]
        private Text txtName;
        [SerializeField]
        private Text txtPrice;
        [SerializeField]
        private Text txtQuantity;

        public void SetInfo(UIProduct product)
        {
            txtName.text = product.product.name;
            txtPrice.text = product.product.price + " " + product.product.currency;
            // The quantity is an integer shown as a plain number, such as "3".
            txtQuantity.text = product.product.quantity.ToString();
            Show();
        }
    }
}
