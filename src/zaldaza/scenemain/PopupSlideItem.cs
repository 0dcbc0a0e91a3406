/*
 * Shows products as a horizontal slide with a row of small indicators, one per product, and lets
 * the user step through them and pick one to play for. LoadItemByCountry starts the Loading
 * coroutine, which requests the country's products and spins a loader until the reply callback
 * sets m_loadingDone. LoadProductByCategory fills the slide straight from an array. Both get
 * pooled widget pairs from GetProductUI and highlight the first product. moveScroll and
 * OnValueChange change currentProduct and call SetSlide, which syncs the scroll, the buttons, the
 * indicator and the quantity text. OnClickWinIt stores the chosen product in GameConst and opens
 * level selection.
 */
using ENET.API;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    public class PopupSlideItem : PopupBase
    {
        #region Declaration

        [SerializeField]
        private Transform tfList2;

        [SerializeField]
        private Text txtTitle;

        [SerializeField]
        private Text txtTitle1;

        [SerializeField]
        private Text txtCoin;

        [SerializeField]
        private Text txtButton;

        [SerializeField]
        private Transform tfList;

        [SerializeField]
        private Transform tfSmallSlide;

        [SerializeField]
        private PopupItemInfo popupItemInfo;

        [SerializeField]
        private GameObject objBtnBack;

        [SerializeField]
        private GameObject objBtnNext;

        [SerializeField]
        private Text textCountProduct;

        [SerializeField]
        private ScrollRect slideProduct;

        [SerializeField]
        private GameObject listItemProduct;

        [SerializeField]
        private GameObject productTemplate;

        [SerializeField]
        private ScrollRect slideSmall;

        [SerializeField]
        private GameObject listItemSmall;

        [SerializeField]
        private GameObject smallTemplate;

        /// <summary>
        /// Indicator now drawn white; it turns grey when another one takes over.
        /// </summary>
        private GameObject objCurrent;

        [SerializeField]
        private GameObject resultObject;

        [SerializeField]
        private GameObject loadingObject;

        /// <summary>
        /// Loop flag for Loading. The reply callback sets it on success, on an empty list and on
        /// failure.
        /// </summary>
        private bool m_loadingDone;

        /// <summary>
        /// Index shared by productInfos, products and smallTemplates.
        /// </summary>
        private int currentProduct;
        private ProductInfo[] productInfos;

        [SerializeField]
        private Image currentProductImg;
        [SerializeField]
        private Text currentProductTxt;

        /// <summary>
        /// Parallel pools: products[i] and smallTemplates[i] form one slot. ClearPoolProduct hides
        /// both and GetProductUI reuses them; neither destroys them.
        /// </summary>
        private List<UIProduct> products = new List<UIProduct>();
        private List<GameObject> smallTemplates = new List<GameObject>();

        

        #endregion

        #region methods

        /// <summary>
        /// Relocalizes on every language change; OnDestroy removes the handler.
        /// </summary>
        private void Start()
        {
            ConfigLocalization.Instance.OnLanguageChange += LoadLocalizationUI;
            LoadLocalizationUI();
        }

        public override void Show()
        {
            textCountProduct.gameObject.SetActive(false);            
            base.Show();
        }

        public void LoadItemByCountry(string countryCode)
        {
            StartCoroutine(Loading(countryCode));
        }

        /// <summary>
        /// An empty array shows text 2097 and hides both arrows. Otherwise it fills one pooled slot
        /// per product and selects product 0.
        /// </summary>
        public void LoadProductByCategory(ProductInfo[] products)
        {
            ClearPoolProduct();
            productInfos = products;

            textCountProduct.gameObject.SetActive(true);
            
            if(productInfos.Length == 0)
            {
                textCountProduct.text = Localization.Get(2097);
                objBtnBack.SetActive(false);
                objBtnNext.SetActive(false);
                return;
            }

            // This total is replaced at the end of the method by the first product's quantity, in
            // the same format.
            textCountProduct.text = string.Format(Localization.Get(2099), productInfos.Length);

            for (int i = 0; i < productInfos.Length; i++)
            {
                GetProductUI().SetProduct(productInfos[i]);
            }

            this.EnableButton(0);
            // The first indicator is highlighted white, and the one highlighted before is greyed.
            if (objCurrent != null)
            {
                objCurrent.GetComponent<Image>().color = Color.gray;
            }
            objCurrent = smallTemplates[0];
            objCurrent.GetComponent<Image>().color = Color.white;
            slideProduct.horizontalNormalizedPosition = 0;
            currentProduct = 0;
            textCountProduct.gameObject.SetActive(true);
            textCountProduct.text = string.Format(Localization.Get(2099), productInfos[currentProduct].quantity);
        }

        /// <summary>
        /// Shows the loader, hides the results and sends the request. It then rotates the loader 30
        /// degrees per second, once per frame, until the callback sets m_loadingDone, and finally
        /// swaps the loader back for the results.
        /// </summary>
        IEnumerator Loading(string country_code)
        {
            loadingObject.transform.parent.gameObject.SetActive(true);
            resultObject.SetActive(false);
            m_loadingDone = false;
            Transform loadingObjTransform = loadingObject.transform;
            loadingObjTransform.rotation = Quaternion.identity;
            APIConnector.Get_ProductByCountry(country_code, OnWWWGetProductByCountryCallback);
            while (!m_loadingDone)
            {
                yield return new WaitForEndOfFrame();
                loadingObjTransform.Rotate(0, 0, 30 * Time.deltaTime);
            }
            loadingObject.transform.parent.gameObject.SetActive(false);
            resultObject.SetActive(true);

        }

        /// <summary>
        /// Hides all pooled widgets and indicators but keeps them in the lists for reuse.
        /// </summary>
        private void ClearPoolProduct()
        {
            for (int i = 0; i < products.Count; i++)
            {
                products[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < smallTemplates.Count; i++)
            {
                smallTemplates[i].SetActive(false);
            }
        }

        /// <summary>
        /// Returns the first hidden product widget and reactivates each indicator it passes, so
        /// indicators 0 to k are visible once slot k is handed out. When none is hidden it adds a
        /// new pair. For example, with 3 pooled pairs and 5 products, calls 1 to 3 reuse pairs and
        /// calls 4 and 5 create them.
        /// </summary>
        private UIProduct GetProductUI()
        {
            for (int i = 0; i < products.Count; i++)
            {
                if (!smallTemplates[i].activeSelf)
                {
                    smallTemplates[i].gameObject.SetActive(true);
                }
                if (!products[i].gameObject.activeSelf)
                {
                    products[i].gameObject.SetActive(true);
                    return products[i];
                }
            }

            // SetParent keeps world scale by default, so local scale is reset to one after
            // parenting.
            GameObject goSmall = GameObject.Instantiate(smallTemplate);
            goSmall.transform.SetParent(listItemSmall.transform);
            goSmall.transform.localScale = Vector3.one;
            goSmall.SetActive(true);
            smallTemplates.Add(goSmall);

            GameObject go = GameObject.Instantiate(productTemplate);
            go.transform.SetParent(listItemProduct.transform);
            go.transform.localScale = Vector3.one;
            UIProduct ui = go.GetComponent<UIProduct>();
            products.Add(ui);
            return ui;
        }

        #region APIs Handler

        /// <summary>
        /// Clears the pool first. On success it fills the slots from the reply and selects product
        /// 0; on failure it shows notice 2098. m_loadingDone ends the Loading loop in every branch.
        /// </summary>
        private void OnWWWGetProductByCountryCallback(MessageWrapper wrapper)
        {
            ClearPoolProduct();
            if (wrapper.IsSuccess)
            {
                loadingObject.transform.parent.gameObject.SetActive(false);
                resultObject.SetActive(true);
                gameObject.SetActive(true);

                GET_ProductByCountry.Response response = wrapper.Message as GET_ProductByCountry.Response;
                productInfos = response.data.products;
                
                if (productInfos.Length == 0)
                {
                    objBtnBack.SetActive(false);
                    objBtnNext.SetActive(false);
                    m_loadingDone = true;
                    return;
                }

                for (int i = 0; i < productInfos.Length; i++)
                {
                    GetProductUI().SetProduct(productInfos[i]);
                }

                this.EnableButton(0);
                if (objCurrent != null)
                {
                    objCurrent.GetComponent<Image>().color = Color.gray;
                }
                objCurrent = smallTemplates[0];
                objCurrent.GetComponent<Image>().color = Color.white;
                slideProduct.horizontalNormalizedPosition = 0;
                currentProduct = 0;

                // Sets the scroll position again two frames later, after the new widgets have had
                // frames to go through layout.
                StartCoroutine(SetDefaultHorizontalNormalize());
            }
            else
            {
                PopupControl.Instance.ShowNotification(
                    Localization.Get(2004),
                    Localization.Get(2098),
                    Localization.Get(1024),
                    null
                );
            }
            m_loadingDone = true;
        }

        private IEnumerator SetDefaultHorizontalNormalize()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            slideProduct.horizontalNormalizedPosition = 0;
        }

        #endregion

        private void ShowMain()
        {
            gameObject.SetActive(false);
        }

        public override void OnEnable()
        {
            base.OnEnable();
        }

        public override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// 0 steps back and any other value steps forward. Both stop at the ends of the list.
        /// </summary>
        public void moveScroll(int i)
        {
            if (i == 0)
            {
                if (currentProduct > 0)
                {
                    currentProduct--;
                }
            }
            else
            {
                if (currentProduct < productInfos.Length - 1)
                {
                    currentProduct++;
                }
                else
                {
                    currentProduct = productInfos.Length - 1;
                }
            }
            SetSlide();
        }

        /// <summary>
        /// Needs at least one product. It clamps the index into range, then syncs the scroll
        /// position, name, arrow buttons, indicator colours and quantity text.
        /// </summary>
        private void SetSlide()
        {
            if (currentProduct < 0)
            {
                currentProduct = 0;
            }
            if (currentProduct >= productInfos.Length - 1)
            {
                currentProduct = productInfos.Length - 1;
            }
            // Maps the index to a 0..1 scroll position, e.g. product 2 of 5 gives 2/4 = 0.5; a
            // single product stays at 0.
            slideProduct.horizontalNormalizedPosition = productInfos.Length > 1 ? (float)currentProduct / (productInfos.Length - 1) : 0;
            currentProductTxt.text = productInfos[currentProduct].name;
            EnableButton(currentProduct);

            if (objCurrent != null)
            {
                objCurrent.GetComponent<Image>().color = Color.gray;
            }
            objCurrent = smallTemplates[currentProduct];
            objCurrent.GetComponent<Image>().color = Color.white;

            textCountProduct.gameObject.SetActive(true);
            textCountProduct.text = string.Format(Localization.Get(2099), productInfos[currentProduct].quantity);
        }

        /// <summary>
        /// Copies the sprite and name of the current product into the detail view.
        /// </summary>
        public void ReloadItemInfo()
        {
            ProductInfo itemInfo = productInfos[currentProduct];
            currentProductImg.sprite = itemInfo.sprite;
            currentProductTxt.text = itemInfo.name;
        }

        public void OnClickMoreInfo()
        {
            ProductInfo itemInfo = productInfos[currentProduct];
        }

        public void OnClickProduct(UIProduct product)
        {
            popupItemInfo.SetInfo(product);
        }

        /// <summary>
        /// Hides back on the first product and next on the last; with a single product both are
        /// hidden.
        /// </summary>
        private void EnableButton(int idCurrent)
        {
            if (idCurrent == 0)
            {
                objBtnBack.SetActive(false);
            }
            else
            {
                objBtnBack.SetActive(true);
            }
            if (idCurrent == productInfos.Length - 1)
            {
                objBtnNext.SetActive(false);
            }
            else
            {
                objBtnNext.SetActive(true);
            }
        }

        /// <summary>
        /// Passes the current product's price and id to the level screen through GameConst, then
        /// closes.
        /// </summary>
        public void OnClickWinIt()
        {
            GameConst.iValue = productInfos[currentProduct].price;
            GameConst.iProduct = productInfos[currentProduct].id;
            PopupMainControl.Instance.popupChooseLevel.Show();
            Hide();
        }

        /// <summary>
        /// Turns the scroll position back into an index by splitting 0..1 into Length equal bands.
        /// With 5 products, 0.5 / 0.2 = 2.5 gives 2, and 1.0 gives 5, which SetSlide clamps to 4.
        /// </summary>
        public void OnValueChange()
        {
            if (productInfos.Length < 1)
            {
                return;
            }
            int value = (int)(slideProduct.horizontalNormalizedPosition / (1f / productInfos.Length));
            if (value != currentProduct)
            {
                currentProduct = value;
                SetSlide();
            }
        }

        #region common

        /// <summary>
        /// Deactivates the object directly instead of calling Hide, so the home popup stays shown.
        /// </summary>
        public void OnClickBack()
        {
            PopupMainControl.Instance.popupHome.Show();
            gameObject.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Hides the home popup along with this one.
        /// </summary>
        public override void Hide()
        {
            PopupMainControl.Instance.popupHome.Hide();
            base.Hide();
        }

        private void OnDestroy()
        {
            ConfigLocalization.Instance.OnLanguageChange -= LoadLocalizationUI;
        }

        /// <summary>
        /// Sets both titles and passes three subtrees to ConfigLocalization.Format. Start calls it
        /// once, and every language change calls it again.
        /// </summary>
        private void LoadLocalizationUI()
        {
            txtTitle.text = Localization.Get(2000);
            txtTitle1.text = Localization.Get(2072);
            ConfigLocalization.Instance.Format(null, tfList, false, false);
            ConfigLocalization.Instance.Format(null, tfSmallSlide, false, false);
            ConfigLocalization.Instance.Format(txtCoin, tfList2, true, false);
        }

        #endregion
    }
}
