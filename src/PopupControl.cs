/*
 * Gives every scene one entry point to its shared popups. Each method passes its call to a popup
 * assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using zaldaza.scenemain;

/// <summary>
/// The popups every scene has: notification, loading, new version, music and close confirm.
/// </summary>
public class PopupControl : MonoBehaviour
{
    private static PopupControl instance;

    public static PopupControl Instance
    {
        get
        {
            if (instance == null)
            {
                // The lookup runs only while no instance is cached. A scene without a PopupControl
                // keeps returning null and searches again on each call.
                instance = FindObjectOfType<PopupControl>();
            }
            return instance;
        }
    }

    [SerializeField]
    private PopupNotification popupNotification;
    [SerializeField]
    private GameObject popupLoading;
    [SerializeField]
    private PopupBase popupNewVersion;
    [SerializeField]
    private PopupMusic popupMusic;
    [SerializeField]
    private PopupCloseApp popupCloseApp;

    public void ShowNotification(string title, string msg, string btn, UnityAction cb = null)
    {
        popupNotification.Show(title, msg, btn, cb);
    }

    public void PopupNewVersion()
    {
        popupNewVersion.Show();
    }

    public void ShowPopupMusic()
    {
        popupMusic.Show();
    }

    public void ShowPopupLoading(bool isShow)
    {
        // The loading popup is a plain GameObject, so showing or hiding it only toggles it active.
        popupLoading.SetActive(isShow);
    }

    public void ShowConfirmClose(string title, string msg, string yes, string no, UnityAction onYes)
    {
        popupCloseApp.Show(title, msg, yes, no, onYes);
    }
}
