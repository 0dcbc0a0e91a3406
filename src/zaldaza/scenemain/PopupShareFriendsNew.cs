/*
 * Lists four social apps as selectable share targets, sends a bundled image to the chosen one
 * through an Android send intent, and then reports the share to the server for a coin reward. Show
 * clears the widgets of the previous opening and calls loadData, which has LoadItem build one
 * widget per target with ids "0" to "3". OnClick records the chosen widget, and OnClickShare picks
 * a ShareImage method by that id. Each ShareImage method writes the image to storage, launches the
 * intent and calls SendSuccess with the same number; its server reply either credits coins or
 * shows the daily-limit notice. Closing the popup, by Cancel or by Hide, reopens popupGetMoreCoin.
 */
using ENET;
using ENET.API;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace zaldaza.scenemain
{
    public class PopupShareFriendsNew : PopupBase
    {
        [SerializeField]
        private Image imgBg;

        [SerializeField]
        private EnableButton btnSubmit;

        [SerializeField]
        private EnableButton btnCancel;

        [SerializeField]
        private Text txtTitle;

        [SerializeField]
        private Text txtDesTitle;

        [SerializeField]
        private Text txtSubmit;

        [SerializeField]
        private Text txtCancel;

        [SerializeField]
        private Transform tfParrent;

        /// <summary>
        /// Template widget from the scene: LoadItem uses it as slot 0 and clones it for slots 1 to
        /// 3.
        /// </summary>
        [SerializeField]
        private ItemShareNew item;

        /// <summary>
        /// Widgets of the current opening in slot order. Show empties it before LoadItem refills
        /// it, and the second loop of LoadItem reads indexes 0 to 3.
        /// </summary>
        private List<ItemShareNew> list = new List<ItemShareNew>();

        /// <summary>
        /// Last widget marked as chosen, so that OnClick can unmark it when another target is
        /// picked.
        /// </summary>
        private ItemShareNew oldItem;

        /// <summary>
        /// Target that OnClickShare dispatches on. While it is null, or its shareModel is null, a
        /// share click does nothing.
        /// </summary>
        private ItemShareNew itemShareClick;

        /// <summary>
        /// Daily share limit quoted in the failure notice. SendSuccess sets it to the limit of the
        /// target that was just shared, so the reply callback quotes that app's limit; before any
        /// share it holds the Facebook limit.
        /// </summary>
        public string strLimitShare = GameConst.limitShareFacebook.ToString();

        /// <summary>
        /// Sent as EXTRA_SUBJECT on every share intent.
        /// </summary>
        private static string subject = "Play and win free mobile credits";

        /// <summary>
        /// Sent as EXTRA_TEXT next to the image on every share intent.
        /// </summary>
        private static string body = "https://play.google.com/store/apps/details?id=com.billitapp";

        /// <summary>
        /// Shows or hides the submit and cancel buttons together. Show hides them, and the first
        /// OnClick shows them again.
        /// </summary>
        private void EnableButtonShare(bool choose)
        {            
            if (choose)
            {
                btnCancel.SetActive(true);
                btnSubmit.SetActive(true);
            }
            else
            {
                btnCancel.SetActive(false);
                btnSubmit.SetActive(false);
            }
        }

        /// <summary>
        /// Order matters here: the old clones are destroyed and the list emptied before loadData
        /// adds four new entries. Without the clear, LoadItem would append after the old widgets,
        /// and its second loop would set up the old ones instead.
        /// </summary>
        public void Show()
        {
            base.Show();
            LoadLocalizationUI();

            // Hides the widgets from the previous opening before the list is emptied; the
            // template stays under tfParrent and its clones are destroyed.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].gameObject.SetActive(false);
                if (list[i] != item)
                {
                    Destroy(list[i].gameObject);
                }
            }

            if (list != null)
            {
                list.Clear();
            }
            // Submit stays hidden after each opening until the user picks a target.
            EnableButtonShare(false);
            loadData();
        }

        /// <summary>
        /// Turns the container off and on before filling it, so its child hierarchy goes through a
        /// disable and enable cycle first.
        /// </summary>
        public void loadData()
        {
            tfParrent.gameObject.SetActive(false);
            tfParrent.gameObject.SetActive(true);
            LoadItem();
        }

        /// <summary>
        /// Builds one ShareModel per slot. id is the slot number as text, name is that app's coin
        /// reward as text, and url is an icon key. The id later selects the share method in
        /// OnClickShare.
        /// </summary>
        private void LoadItem()
        {
            for (int i = 0; i < 4; i++)
            {
                ItemShareNew widget;
                // The serialized template serves as slot 0 whenever it is not already in the list;
                // every other slot is a fresh clone, and Show destroys those of the previous
                // opening.
                if (i == 0 && !list.Contains(item))
                {
                    widget = item;
                }
                else
                {
                    // The clone copies the template's current active state, which Show may have
                    // turned off. It is parented to tfParrent, then given local position (1,1,1)
                    // and unit scale.
                    GameObject go = Instantiate(item.gameObject, tfParrent);
                    go.transform.localPosition = Vector3.one;
                    go.transform.localScale = Vector3.one;
                    widget = go.GetComponent<ItemShareNew>();
                }
                // For example, slot 1 gets id "1", the Instagram coin reward as name, and
                // "instagram_icon_share" as url.
                ShareModel shareModel = new ShareModel();
                shareModel.id = i.ToString();
                if (i == 0)
                {
                    shareModel.name = GameConst.coinEarnShareFacebook.ToString();
                    shareModel.url = "facebook_icon_share";
                }
                else if (i == 1)
                {
                    shareModel.name = GameConst.coinEarnShareInstagram.ToString();
                    shareModel.url = "instagram_icon_share";
                }
                else if (i == 2)
                {
                    shareModel.name = GameConst.coinEarnShareSnapChat.ToString();
                    shareModel.url = "snapchat_icon_share";
                }
                else if (i == 3)
                {
                    shareModel.name = GameConst.coinEarnShareWhatapps.ToString();
                    shareModel.url = "whatapps_icon_share";
                }
                widget.Load(shareModel);
                list.Add(widget);
            }
            
            // Second pass over the first four entries. It activates each widget, clears any old
            // selection marker, reloads its model and routes its click to OnClick.
            for (int i = 0; i < 4; i++)
            {
                list[i].gameObject.SetActive(true);
                list[i].SetChoosen(false);
                list[i].Load(list[i].shareModel);
                list[i].onClick = OnClick;
            }
        }

        /// <summary>
        /// Keeps exactly one target marked. Clicking the same widget twice unmarks it and marks it
        /// again, so it stays chosen.
        /// </summary>
        private void OnClick(ItemShareNew itemShare)
        {
            if (oldItem != null)
            {
                oldItem.SetChoosen(false);
            }
            oldItem = itemShare;
            itemShareClick = itemShare;
            itemShare.SetChoosen(true);
            EnableButtonShare(true);
        }

        /// <summary>
        /// Hide also shows popupGetMoreCoin, so that popup gets Show called twice on this path.
        /// </summary>
        public void OnClickCancel()
        {
            PopupMainControl.Instance.popupGetMoreCoin.Show();
            Hide();
        }

        /// <summary>
        /// All four targets share the same Resources image, "ImageShareSocial". Any id other than
        /// "0" to "3" does nothing.
        /// </summary>
        public void OnClickShare()
        {
            if (itemShareClick == null) return;

            if (itemShareClick.shareModel == null) return;

            if (itemShareClick.shareModel.id == "0")
            {
                ShareImageFacebook("ImageShareSocial");
            }
            else if (itemShareClick.shareModel.id == "1")
            {
                ShareImageInstagram("ImageShareSocial");                
            }
            else if (itemShareClick.shareModel.id == "2")
            {
                ShareImageSnapchat("ImageShareSocial");                
            }
            else if(itemShareClick.shareModel.id == "3")
            {
                ShareImageWhatapps("ImageShareSocial");                
            }
        }

        /// <summary>
        /// Type uses the same numbering as the share ids: 0 Facebook, 1 Instagram, 2 Snapchat, 3
        /// WhatsApp. Other values send nothing. The ShareImage methods call it as soon as
        /// startActivity returns, before the other app reports anything.
        /// </summary>
        public void SendSuccess(int type)
        {
            if(type == 0)
            {
                strLimitShare = GameConst.limitShareFacebook.ToString();
                APIConnector.Get_ShareImageSuccess(OnWWWGetShareCallback);
            } 
            else if (type == 1)
            {
                strLimitShare = GameConst.limitShareInstagram.ToString();
                APIConnector.Get_ShareImageSuccessInstagram(OnWWWGetShareCallback);
            }
            else if (type == 2)
            {
                strLimitShare = GameConst.limitShareSnapchat.ToString();
                APIConnector.Get_ShareImageSuccessSnapchat(OnWWWGetShareCallback);
            }
            else if (type == 3)
            {
                strLimitShare = GameConst.limitShareWhatapps.ToString();
                APIConnector.Get_ShareImageSuccessWhatapps(OnWWWGetShareCallback);
            }
        }

        /// <summary>
        /// On success it reads the coin value from the reply and passes it to BalanceCoin. Every
        /// failed reply, whatever its cause, shows the limit text; with a limit of 3 it reads
        /// "Coins for only 3 shares per day! Come back tomorrow".
        /// </summary>
        private void OnWWWGetShareCallback(MessageWrapper wrapper)
        {
            if (wrapper.IsSuccess)
            {
                GET_ShareImage.Response response = wrapper.Message as GET_ShareImage.Response;
                UserInformation.Instance.BalanceCoin(response.data.coin, false);
            }
            else
            {
                PopupControl.Instance.ShowNotification(
                    Localization.Get(2004),
                    "Coins for only " + strLimitShare + " shares per day! Come back tomorrow",
                    Localization.Get(1024),
                    null
                );
            }
        }

        /// <summary>
        /// Every close path returns the user to popupGetMoreCoin.
        /// </summary>
        public override void Hide()
        {            
            PopupMainControl.Instance.popupGetMoreCoin.Show();
            base.Hide();
        }

        /// <summary>
        /// Sets only the title and description; the submit and cancel labels are not touched here.
        /// </summary>
        public void LoadLocalizationUI()
        {
            txtTitle.text = Localization.Get(2015);
            txtDesTitle.text = Localization.Get(2016);            
        }

        /// <summary>
        /// Loads the texture from Resources and encodes it as PNG, which needs a readable texture.
        /// It writes the file under persistentDataPath, then builds an ACTION_SEND intent limited
        /// to the Facebook package, with subject, text, a content URI and read permission. Any
        /// exception on the way (missing texture, failed write, FileProvider failure, or no
        /// matching app for startActivity) goes to the catch, so SendSuccess runs only after a
        /// launched intent.
        /// </summary>
        public void ShareImageFacebook(string nameImage)
        {
            try
            {
                Texture2D img = (Texture2D)Resources.Load(nameImage);
                byte[] pngShareImage = img.EncodeToPNG();

                // The file name has one-second resolution, so two shares within the same second
                // write to the same file.
                string path = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
                Debug.Log(path);
                System.IO.File.WriteAllBytes(path, pngShareImage);
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                // The Intent setters return the intent, so each one is called with an
                // AndroidJavaObject result type.
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
                // A content URI of the app's file provider (Plugins/Android), with the right to read it:
                // Android 7 and later refuse a file:// URI in an intent.
                AndroidJavaObject uriObject = new AndroidJavaClass("androidx.core.content.FileProvider").CallStatic<AndroidJavaObject>("getUriForFile",
                    currentActivity, currentActivity.Call<string>("getPackageName") + ".fileprovider", new AndroidJavaObject("java.io.File", path));
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
                intentObject.Call<AndroidJavaObject>("setType", "image/png");
                // Restricting the intent to one package makes startActivity throw when that app is
                // absent, rather than opening a chooser.
                intentObject.Call<AndroidJavaObject>("setPackage", "com.facebook.katana");

                currentActivity.Call("startActivity", intentObject);

                // Reached only when startActivity returned without throwing.
                SendSuccess(0);
            }
            catch (System.Exception ex)
            {
                // Every exception from the try block ends here and shows the not-installed
                // message, whatever actually failed.
                PopupControl.Instance.ShowNotification(
                    Localization.Get(2004),
                    "Facebook have not been installed. Please install Facebook and try sharing again",
                    Localization.Get(1024),
                    null
                );
            }
        }

        /// <summary>
        /// Same steps as ShareImageFacebook, but for the Instagram package, and it reports type 1.
        /// </summary>
        public void ShareImageInstagram(string nameImage)
        {
            try
            {
                Texture2D img = (Texture2D)Resources.Load(nameImage);
                byte[] pngShareImage = img.EncodeToPNG();
                
                string path = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
                Debug.Log(path);
                System.IO.File.WriteAllBytes(path, pngShareImage);
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
                // The authority is the app's own package name plus ".fileprovider"; it has to
                // match the provider the app declares for its files.
                AndroidJavaObject uriObject = new AndroidJavaClass("androidx.core.content.FileProvider").CallStatic<AndroidJavaObject>("getUriForFile",
                    currentActivity, currentActivity.Call<string>("getPackageName") + ".fileprovider", new AndroidJavaObject("java.io.File", path));
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
                intentObject.Call<AndroidJavaObject>("setType", "image/png");
                intentObject.Call<AndroidJavaObject>("setPackage", "com.instagram.android");

                currentActivity.Call("startActivity", intentObject);

                SendSuccess(1);
            }
            catch (System.Exception ex)
            {
                PopupControl.Instance.ShowNotification(
                    Localization.Get(2004),
                    "Instagram have not been installed. Please install Instagram and try sharing again",
                    Localization.Get(1024),
                    null
                );
            }
        }

        /// <summary>
        /// Same steps as ShareImageFacebook, but for the WhatsApp package, and it reports type 3.
        /// </summary>
        public void ShareImageWhatapps(string nameImage)
        {
            try
            {
                Texture2D img = (Texture2D)Resources.Load(nameImage);
                byte[] pngShareImage = img.EncodeToPNG();
                
                string path = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
                Debug.Log(path);
                System.IO.File.WriteAllBytes(path, pngShareImage);
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
                AndroidJavaObject uriObject = new AndroidJavaClass("androidx.core.content.FileProvider").CallStatic<AndroidJavaObject>("getUriForFile",
                    currentActivity, currentActivity.Call<string>("getPackageName") + ".fileprovider", new AndroidJavaObject("java.io.File", path));
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
                intentObject.Call<AndroidJavaObject>("setType", "image/png");
                intentObject.Call<AndroidJavaObject>("setPackage", "com.whatsapp");

                currentActivity.Call("startActivity", intentObject);

                SendSuccess(3);
            }
            catch (System.Exception ex)
            {
                PopupControl.Instance.ShowNotification(
                    Localization.Get(2004),
                    "WhatsApp have not been installed. Please install WhatsApp and try sharing again",
                    Localization.Get(1024),
                    null
                );
            }
        }

        /// <summary>
        /// Same steps as ShareImageFacebook, but for the Snapchat package, and it reports type 2.
        /// </summary>
        public void ShareImageSnapchat(string nameImage)
        {
            try
            {
                Texture2D img = (Texture2D)Resources.Load(nameImage);
                byte[] pngShareImage = img.EncodeToPNG();

                string path = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
                Debug.Log(path);
                System.IO.File.WriteAllBytes(path, pngShareImage);
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
                AndroidJavaObject uriObject = new AndroidJavaClass("androidx.core.content.FileProvider").CallStatic<AndroidJavaObject>("getUriForFile",
                    currentActivity, currentActivity.Call<string>("getPackageName") + ".fileprovider", new AndroidJavaObject("java.io.File", path));
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
                intentObject.Call<AndroidJavaObject>("setType", "image/png");
                intentObject.Call<AndroidJavaObject>("setPackage", "com.snapchat.android");

                currentActivity.Call("startActivity", intentObject);

                SendSuccess(2);
            }
            catch (System.Exception ex)
            {
                PopupControl.Instance.ShowNotification(
                    Localization.Get(2004),
                    "Snapchat have not been installed. Please install Snapchat and try sharing again",
                    Localization.Get(1024),
                    null
                );
            }
        }
    }
}
