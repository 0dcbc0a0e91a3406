/*
 * Shows one ProductInfo's name and sprite in this carousel item and keeps the product in a public
 * field, so other code can read which prize the item holds.
 */
using ENET.API;
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    /// <summary>
    /// A prize of the carousel.
    /// </summary>
    public class UIProduct : MonoBehaviour
    {
        [SerializeField]
        private Text txtName;
        [SerializeField]
        private Image imgProduct;

        public ProductInfo product;

        public void SetProduct(ProductInfo product)
        {
            this.product = product;
            txtName.text = product.name;
            imgProduct.sprite = product.sprite;
        }
    }
}
