/*
 * One entry of the drop-down list. Create fills its text and optional flag sprite from a
 * DropDownOption, and OnClick hands the entry back through onClick, which DropDownConfig sets to
 * its own selection handler. Localization formatting runs again on each language change while the
 * entry exists.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DropDownItem : MonoBehaviour
{
    [SerializeField]
    private Text txt;

    [SerializeField]
    private Image img;

    public Transform tfCheck;

    public DropDownOption option;

    public UnityAction<DropDownItem> onClick;
    // Use this for initialization

    void Start()
    {
        ConfigLocalization.Instance.OnLanguageChange += LoadLocalizationUI;
        LoadLocalizationUI();
    }

    void LoadLocalizationUI(){
        ConfigLocalization.Instance.Format(txt, txt.transform, true, false);
        ConfigLocalization.Instance.Format(txt, img.transform, true, false);
    }

    void OnDestroy()
    {
        ConfigLocalization.Instance.OnLanguageChange -= LoadLocalizationUI;
    }
    public void Create(DropDownOption option)
    {
        this.option = option;
        txt.text = option.txt;
        // An empty strSprite leaves the template's sprite in place.
        if (option.strSprite != string.Empty)
        {
            img.sprite = Resources.Load<Sprite>("flag/" + option.strSprite.ToLower());
        }
    }

   

    private void OnFlagLoaded(Sprite spr)
    {
        img.sprite = spr;
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}
