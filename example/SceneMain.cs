// The host's scene builder for scn_main: the menu of a signed-in player. PopupMainControl holds
// the home (shown at start) and the popups it opens (hidden); beside it the popups every scene
// has, the invite popup, the ads and the sound.
using UnityEngine;
using UnityEngine.UI;
using zaldaza.scenemain;

public static class SceneMain
{
    public static void Build()
    {
        Make.PopupControl();
        Make.Add<AdmobControl>(Make.Obj("AdmobControl"));
        GameObject music = Make.Obj("MusicControl");
        Make.Set(Make.Add<MusicControl>(music), "source", Make.Add<AudioSource>(music));

        PopupMainControl control = Make.Add<PopupMainControl>(Make.Obj("PopupMainControl"));
        Transform root = control.transform;
        control.uiMain = Make.Add<UIMain>(Make.Obj("UIMain", root));
        control.popupHome = Home(root);
        control.popupSlideItem = SlideItem(root);
        control.popupGetMoreCoin = GetMoreCoin(root);
        control.popupBuyIt = Shop(root);
        control.popupShareFriendNew = Share(root);
        // Opened by the code, their content is not in the sources: they only show.
        control.popupChooseLevel = Popup<PopupBase>("PopupChooseLevel", root);
        control.popupLocation = Popup<PopupBase>("PopupLocation", root);
        control.popupRedeemit = Popup<PopupBase>("PopupRedeemit", root);
        control.popupTop = Popup<PopupTop>("PopupTop", root);
        control.popupEarnItAndSend = Popup<PopupEarnItAndSend>("PopupEarnItAndSend", root);

        PopupFriendIt friendIt = Popup<PopupFriendIt>("PopupFriendIt", null);
        Texts(friendIt, friendIt.transform, "txtTitle", "txtDesTitle", "txtSearch", "txtSelectAll", "txtInvite", "txtCancel");
    }

    // A hidden popup object holding T.
    private static T Popup<T>(string name, Transform parent) where T : Component
    {
        return Make.Add<T>(Make.Obj(name, parent, false));
    }

    // Sets each named Text field of target to a new Text under parent, named as the field
    // without its "txt".
    private static void Texts(Component target, Transform parent, params string[] fields)
    {
        foreach (string field in fields)
        {
            Make.Set(target, field, Make.Text(field.Substring(3), parent));
        }
    }

    // Home: the country dropdown, four prize cards, the category row, the sound button, the
    // spinner, the new-winner cup and the no-product notice.
    private static PopupHome Home(Transform root)
    {
        PopupHome home = Make.Add<PopupHome>(Make.Obj("PopupHome", root));
        Transform t = home.transform;
        Texts(home, t, "txtTitle", "txtTitle1", "txtWonMore", "txtLocation", "txtCode", "txtNoti");

        Transform cards = Make.Obj("Cards", t).transform;
        CategoryButton[] buttons = new CategoryButton[4];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Make.Add<CategoryButton>(Make.Obj("Card" + i, cards, false));
            Texts(buttons[i], buttons[i].transform, "txtName", "txtPrice");
        }
        Make.Set(home, "buttons", buttons);
        Make.Set(home, "tfList", cards);
        Make.Set(home, "categories", Make.Add<CategoriesManager>(Make.Obj("Categories", t)));
        Make.Set(home, "tfSound", Make.Obj("Sound", t).transform);
        Make.Set(home, "loadingObj", Make.Obj("Loading", t).transform);
        TweenColor cup = Make.Add<TweenColor>(Make.Image("Cup", t).gameObject);
        Make.Set(home, "tweenCup", cup);
        Make.Set(home, "popupNotify", Make.Notification("PopupNotification", t));

        // The countries: the chosen one's name and flag, and the list of rows cloned from the
        // row template, with the check mark on the chosen row.
        DropDownConfig countries = Make.Add<DropDownConfig>(Make.Obj("Countries", t));
        Make.Set(countries, "txtContent", Make.Text("Content", countries.transform));
        Make.Set(countries, "imgContent", Make.Image("Flag", countries.transform));
        GameObject scroll = Make.Obj("Scroll", countries.transform);
        Make.Set(countries, "objScroll", scroll);
        Make.Set(countries, "tfParrent", Make.Obj("Items", scroll.transform).transform);
        Make.Set(countries, "tfCheck", Make.Obj("Check", countries.transform).transform);
        GameObject row = Make.Prefab("CountryItem");
        DropDownItem item = Make.Add<DropDownItem>(row);
        Make.Set(item, "txt", Make.Text("Name", row.transform));
        Make.Set(item, "img", Make.Image("Flag", row.transform));
        item.tfCheck = Make.Obj("Check", row.transform).transform;
        Make.Set(countries, "item", item);
        Make.Set(home, "dropDownCountry", countries);
        return home;
    }

    // Prize carousel: the big slider of products, the row of small indicators, back and next,
    // the count text, the spinner and the product details.
    private static PopupSlideItem SlideItem(Transform root)
    {
        PopupSlideItem slide = Popup<PopupSlideItem>("PopupSlideItem", root);
        Transform t = slide.transform;
        Texts(slide, t, "txtTitle", "txtTitle1");
        GameObject loading = Make.Obj("Loading", Make.Obj("LoadingPanel", t, false).transform);
        Make.Set(slide, "loadingObject", loading);

        GameObject result = Make.Obj("Result", t);
        Make.Set(slide, "resultObject", result);
        Transform r = result.transform;
        ScrollRect slideProduct = Make.Add<ScrollRect>(Make.Obj("SlideProduct", r));
        GameObject products = Make.Obj("Products", slideProduct.transform);
        ScrollRect slideSmall = Make.Add<ScrollRect>(Make.Obj("SlideSmall", r));
        GameObject smalls = Make.Obj("Smalls", slideSmall.transform);
        Make.Set(slide, "slideProduct", slideProduct);
        Make.Set(slide, "listItemProduct", products);
        Make.Set(slide, "tfList", products.transform);
        Make.Set(slide, "slideSmall", slideSmall);
        Make.Set(slide, "listItemSmall", smalls);
        Make.Set(slide, "tfSmallSlide", smalls.transform);
        Make.Set(slide, "tfList2", Make.Obj("Coin", r).transform);
        Make.Set(slide, "objBtnBack", Make.Obj("Back", r));
        Make.Set(slide, "objBtnNext", Make.Obj("Next", r));
        Make.Set(slide, "textCountProduct", Make.Text("Count", r));
        Make.Set(slide, "currentProductImg", Make.Image("CurrentImage", r));
        Make.Set(slide, "currentProductTxt", Make.Text("CurrentName", r));

        GameObject product = Make.Prefab("Product");
        UIProduct ui = Make.Add<UIProduct>(product);
        Make.Set(ui, "txtName", Make.Text("Name", product.transform));
        Make.Set(ui, "imgProduct", Make.Image("Image", product.transform));
        Make.Set(slide, "productTemplate", product);
        GameObject small = Make.Prefab("Small");
        Make.Add<Image>(small);
        Make.Set(slide, "smallTemplate", small);

        PopupItemInfo info = Popup<PopupItemInfo>("PopupItemInfo", t);
        Texts(info, info.transform, "txtName", "txtPrice", "txtQuantity");
        Make.Set(slide, "popupItemInfo", info);
        return slide;
    }

    // Get more coins: the free-coin seconds and the ways to earn, buy, redeem or invite.
    private static PopupGetMoreCoin GetMoreCoin(Transform root)
    {
        PopupGetMoreCoin popup = Popup<PopupGetMoreCoin>("PopupGetMoreCoin", root);
        Transform list = Make.Obj("List", popup.transform).transform;
        Make.Set(popup, "tfList", list);
        Texts(popup, popup.transform, "txtTitle");
        Texts(popup, list, "txtHoldIt1", "txtHoldIt2", "txtEarnIt1", "txtEarnIt2", "txtFriendIt1", "txtFriendIt2",
            "txtBuyIt1", "txtBuyIt2", "txtRequestIt1", "txtRequestIt2", "txtBtnDone");
        Make.Set(popup, "textSeconds", Make.Text("Seconds", list));
        return popup;
    }

    // The coin shop: the first pack's item is in the list; the others are cloned from it.
    private static PopupIAP Shop(Transform root)
    {
        PopupIAP shop = Popup<PopupIAP>("PopupIAP", root);
        Transform t = shop.transform;
        Transform list = Make.Obj("List", t).transform;
        Make.Set(shop, "tfList", list);
        Texts(shop, t, "txtBuildIt", "txtCancel");
        Texts(shop, list, "txtCoins", "txtDollar");
        Transform items = Make.Obj("Items", list).transform;
        Make.Set(shop, "tfParrentItem", items);
        ItemIAP item = Make.Add<ItemIAP>(Make.Obj("ItemIAP", items));
        Texts(item, item.transform, "txtCoin", "txtPrice");
        Make.Set(shop, "item", item);
        Make.Set(shop, "popupBuySuccess", Make.Notification("PopupBuySuccess", t));
        return shop;
    }

    // Share for coins: the first target's item is in the list, the others are cloned from it;
    // share and cancel show once a target is chosen.
    private static PopupShareFriendsNew Share(Transform root)
    {
        PopupShareFriendsNew share = Popup<PopupShareFriendsNew>("PopupShareFriendsNew", root);
        Transform t = share.transform;
        Texts(share, t, "txtTitle", "txtDesTitle");
        Transform targets = Make.Obj("Targets", t).transform;
        Make.Set(share, "tfParrent", targets);
        ItemShareNew item = Make.Add<ItemShareNew>(Make.Obj("ItemShareNew", targets));
        Make.Set(item, "avata", Make.Add<RawImage>(Make.Obj("Icon", item.transform)));
        Make.Set(item, "coin", Make.Text("Coin", item.transform));
        Make.Set(item, "imgBg", Make.Image("Chosen", item.transform));
        Make.Set(share, "item", item);
        EnableButton submit = Make.Add<EnableButton>(Make.Obj("Share", t));
        EnableButton cancel = Make.Add<EnableButton>(Make.Obj("Cancel", t));
        Texts(share, submit.transform, "txtSubmit");
        Texts(share, cancel.transform, "txtCancel");
        Make.Set(share, "btnSubmit", submit);
        Make.Set(share, "btnCancel", cancel);
        return share;
    }
}
