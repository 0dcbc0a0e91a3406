/*
 * Shows one coin pack and runs its purchase. Load must be called first to set the pack. A buy goes
 * to BillingStore; on success the store token is confirmed with the server, and a confirmed
 * response credits the coins and raises onSuccess.
 */
using ENET.API;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    /// <summary>
    /// A coin pack of the shop: buying goes through the store, then the server confirms the
    /// purchase and credits the coins.
    /// </summary>
    public class ItemIAP : MonoBehaviour
    {
        [SerializeField]
        private Text txtCoin;
        [SerializeField]
        private Text txtPrice;

        private ItemInfo info;

        public System.Action<int, string> onSuccess;

        public void Load(ItemInfo info)
        {
            this.info = info;
            txtCoin.text = FormatCoin.Format(info.coin);
            // The price is shown with a dollar sign prefixed, whatever the store's currency.
            txtPrice.text = "$" + info.price;
        }

        public void OnClickBuy()
        {
            BillingStore.Purchase(info.id, OnPurchased, OnPurchaseFailed);
        }

        void OnPurchased(string token)
        {
            // The server gets the pack id and the store token, and it decides the coins to credit.
            APIConnector.Post_ConfirmIAP(info.id, token, OnConfirmed);
        }

        void OnPurchaseFailed(string reason)
        {
            Debug.Log("Purchase of " + info.id + " failed: " + reason);
            PopupControl.Instance.ShowNotification(Localization.Get(2004), Localization.Get(4004), Localization.Get(1024));
        }

        void OnConfirmed(MessageWrapper wrapper)
        {
            // IsError means the server never answered, while !IsSuccess means it answered with a
            // status other than 1. The two cases go to ShowError differently.
            if (wrapper.IsError)
            {
                APIConnector.ShowError(true);
                return;
            }
            if (!wrapper.IsSuccess)
            {
                APIConnector.ShowError(false, wrapper.Message.status, wrapper.Message.errors);
                return;
            }
            // The cast expects the server to answer this call with a POST_ConfirmIAP.Response.
            POST_ConfirmIAP.Response response = wrapper.Message as POST_ConfirmIAP.Response;
            // isSync is false because these coins are newly credited, not a balance the server has
            // set.
            UserInformation.Instance.BalanceCoin(response.data.coin, false);
            if (onSuccess != null)
            {
                // onSuccess is optional and receives the credited coin count and the current
                // username.
                onSuccess(response.data.coin, GameConst.username);
            }
        }
    }
}
