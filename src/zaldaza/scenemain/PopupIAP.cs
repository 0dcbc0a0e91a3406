/*
 * Coin-purchase popup that builds one ItemIAP per entry in ConfigManager.Instance.Visas the first
 * time it is shown. It reuses the serialized template as the first item and clones it for the
 * rest. Each item reports purchases through onSuccess, which opens a success notification whose
 * button returns to the home popup. Labels are re-localized on each language change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ENET.API;

namespace zaldaza.scenemain
{
    public class PopupIAP : PopupBase
    {
        [SerializeField] Transform tfList;
        [SerializeField] Text txtDollar;
        [SerializeField] PopupNotification popupBuySuccess;
        [SerializeField] Text txtBuildIt;
        [SerializeField] Text txtCoins;
        [SerializeField] Text txtBuy;
        [SerializeField] Text txtCancel;
        [SerializeField] ItemIAP item;
        [SerializeField] Transform tfParrentItem;
        List<ItemIAP> listIAP = new List<ItemIAP>();

        // Use this for initialization
        void Start()
        {
            ConfigLocalization.Instance.OnLanguageChange += LoadLocalizationUI;
            LoadLocalizationUI();
        }
        public override void Show()
        {
            // Items are built only while listIAP is empty; with no Visas entries it stays empty,
            // so each Show tries the build again.
            if (listIAP.Count < 1)
            {
                InitItem();
            }
            base.Show();
        }
        void InitItem()
        {
            // With no entries the template is hidden, and the loop below adds nothing.
            if (ConfigManager.Instance.Visas.Count < 1)
            {
                item.gameObject.SetActive(false);

            }
            for (int i = 0; i < ConfigManager.Instance.Visas.Count; i++)
            {
                ItemIAP itemIAP;
                if (i == 0)
                {
                    // Index 0 reuses the template itself, so three entries give the template plus
                    // two clones under tfParrentItem.
                    itemIAP = item;
                }
                else
                {
                    GameObject go = Instantiate(item.gameObject, tfParrentItem);
                    go.transform.localPosition = Vector3.one;
                    go.transform.localScale = Vector3.one;
                    itemIAP = go.GetComponent<ItemIAP>();
                }
                itemIAP.gameObject.SetActive(true);
                itemIAP.Load(ConfigManager.Instance.Visas[i]);
                itemIAP.onSuccess = OnBuySuccess;
                listIAP.Add(itemIAP);
            }
        }
        public void OnBuySuccess(int coin, string username)
        {
            // The purchased coin count fills the format from key 2055, and the notification's
            // button calls ShowHome.
            popupBuySuccess.Show(Localization.Get(2017), string.Format(Localization.Get(2055), coin), Localization.Get(2056), ShowHome);
        }

        void ShowHome()
        {
            PopupMainControl.Instance.popupHome.Show();
            Hide();
        }

        void OnDestroy()
        {
            // Unsubscribing keeps language changes from reaching this destroyed popup.
            ConfigLocalization.Instance.OnLanguageChange -= LoadLocalizationUI;
        }

        /// <summary>
        /// cap nhat ngon ngu
        /// </summary>
        void LoadLocalizationUI()
        {
            txtBuildIt.text = Localization.Get(2017);
            txtCoins.text = Localization.Get(2022);
            txtCancel.text = Localization.Get(2023);
            ConfigLocalization.Instance.Format(null, tfList);
            ConfigLocalization.Instance.Format(txtCoins, txtCoins.transform, true);
            ConfigLocalization.Instance.Format(txtDollar, txtDollar.transform, true);
            ConfigLocalization.Instance.Format(txtBuildIt, txtBuildIt.transform);
            txtCancel.font = ConfigLocalization.Instance.font;
        }
    }
}
