/*
 * Displays one share option. Load shows the model's name followed by " coins" and loads the icon
 * from Resources by its lowercased url, hiding the highlight that SetChoosen toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShareNew : MonoBehaviour {
    [SerializeField]
    private RawImage avata;
    [SerializeField]
    private Text coin;

    public ShareModel shareModel;

    public System.Action<ItemShareNew> onClick;
    [SerializeField]
    private Image imgBg;

    public void Load(ShareModel shareModel) {
        this.shareModel = shareModel;
        this.coin.text = shareModel.name +" coins";
        // Resources.Load returns null when no asset matches, leaving the avatar without a texture.
        this.avata.texture = Resources.Load<Texture2D>("shareicon/" + shareModel.url.ToLower());
        this.imgBg.enabled = false;
    }

    public void SetChoosen(bool isChoose) {
        this.imgBg.enabled = isChoose;
    }

    public void OnClick() {
        if (onClick != null) {
            onClick(this);
        }
    }
}
