/*
 * Fills a card's name and price from a ProductInfo. A click hands that same product back to the
 * callback given in Show.
 */
using ENET.API;
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    /// <summary>
    /// A prize card of the home popup.
    /// </summary>
    public class CategoryButton : MonoBehaviour
    {
        [SerializeField]
        private Text txtName;
        [SerializeField]
        private Text txtPrice;

        private ProductInfo product;
        private action<ProductInfo> onClick;

        public void Show(ProductInfo product, action<ProductInfo> onClick)
        {
            this.product = product;
            this.onClick = onClick;
            txtName.text = product.name;
            // For example, price 5 and currency "USD" are shown as "5 USD".
            txtPrice.text = product.price + " " + product.currency;
            gameObject.SetActive(true);
        }

        public void OnClick()
        {
            // Show must run first, or onClick is still null here.
            onClick(product);
        }
    }
}
