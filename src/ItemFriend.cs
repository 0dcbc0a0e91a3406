/*
 * Displays one friend row. Load stores the model, shows its name, starts downloading the picture
 * URL into the avatar and hides the highlight background, which SetChoosen later toggles. OnClick
 * passes this row to the onClick handler if one is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemFriend : MonoBehaviour {
    [SerializeField]
    private RawImage avata;
    [SerializeField]
    private Text name;

    public FriendModel friendModel;

    public System.Action<ItemFriend> onClick;
    [SerializeField]
    private Image imgBg;

    public void Load(FriendModel friendModel) {
        this.friendModel = friendModel;
        this.name.text = friendModel.name;
        StartCoroutine(GetTexture(friendModel.picture.data.url));
        this.imgBg.enabled = false;
    }

    IEnumerator GetTexture(string url) {
        using (WWW www = new WWW(url)) {
            yield return www;

            // On a download error the avatar keeps whatever texture it had before.
            if (string.IsNullOrEmpty(www.error)) {
                avata.texture = www.texture;
            }
        }
    }

    public void SetChoosen(bool isChoose) {
        this.imgBg.enabled = isChoose;
    }

    public void OnClick() {
        if(onClick != null) {
            onClick(this);
        }
    }
}
