/*
 * A custom drop-down. CreateOption clones a template entry under a list parent for each option,
 * and the header's OnClick toggles the scroll list open and shut. Choosing an entry, or calling
 * SetValue, goes through OnClickItem. That method copies the option's text and flag sprite into
 * the header, moves one shared check mark onto the entry, reports the option's value through
 * onClick and closes the list. Localization formatting runs again on every language change until
 * the object is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[System.Serializable]
public class DropDownConfig : MonoBehaviour
{
    /// <summary>
    /// When false, LoadLocalizationUI also formats this object's own transform; when true, only the
    /// header text and image are formatted.
    /// </summary>
    public bool isChange = false;

    [SerializeField]
    private Text txtContent;

    [SerializeField]
    private Image imgContent;

    [SerializeField]
    private List<DropDownItem> items = new List<DropDownItem>();

    /// <summary>
    /// Template that CreateOption clones; it may stay inactive, since each clone is activated.
    /// </summary>
    [SerializeField]
    private DropDownItem item;

    [SerializeField]
    private Transform tfParrent;

    [SerializeField]
    private GameObject objScroll;

    /// <summary>
    /// One check mark shared by all entries; OnClickItem reparents it onto whichever entry was
    /// chosen.
    /// </summary>
    [SerializeField]
    private Transform tfCheck;

    /// <summary>
    /// Set only by SetValue, including negative values; a click on an entry does not change it.
    /// </summary>
    private int currentValue = -1;

    private bool isStart;

    public UnityAction<int> onClick;

    private bool isOpen = false;

    void Awake()
    {
        objScroll.SetActive(false);
        tfCheck.gameObject.SetActive(false);
    }

    void Start()
    {
        // Subscribed here and removed in OnDestroy, so the singleton does not keep calling into a
        // destroyed drop-down.
        ConfigLocalization.Instance.OnLanguageChange += LoadLocalizationUI;
        LoadLocalizationUI();
    }

    void LoadLocalizationUI(){
        if(!isChange){
            ConfigLocalization.Instance.Format(null,transform,false,false);
        }
        ConfigLocalization.Instance.Format(txtContent,txtContent.transform,true,false);
        ConfigLocalization.Instance.Format(null,imgContent.transform,false,false);
    }

    void OnDestroy()
    {
        ConfigLocalization.Instance.OnLanguageChange -= LoadLocalizationUI;
    }

    public void CreateOption(DropDownOption option)
    {
        GameObject go = Instantiate(item.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        go.gameObject.SetActive(true);
        go.transform.SetParent(tfParrent);
        // SetParent keeps world scale by default, so local scale is reset to one afterward to drop
        // any scale carried over from the parent.
        go.transform.localScale = Vector3.one;

        DropDownItem newItem = go.GetComponent<DropDownItem>();
        newItem.Create(option);

        newItem.onClick = OnClickItem;
        items.Add(newItem);
    }

    public void SetValue(int value)
    {
        currentValue = value;

        // A negative value only records that nothing is selected; the header, mark and list stay
        // as they are.
        if (value < 0)
        {
            return;
        }

        // Matches on the option's value, not its list index: with options of value 10 and 20,
        // SetValue(20) picks the second entry.
        DropDownItem newItem = items.Find(x => x.option.value == value);

        OnClickItem(newItem);
    }

    private void OnClickItem(DropDownItem item)
    {
        tfCheck.gameObject.SetActive(true);
        // The mark is placed on the entry's own check point first and then parented to it, so it
        // keeps that position inside the entry.
        tfCheck.position = item.tfCheck.position;
        tfCheck.SetParent(item.transform);
        txtContent.text = item.option.txt;

        // An empty strSprite keeps the previous sprite; otherwise the name is lower-cased and
        // loaded from Resources, so "Red" loads flag/red.
        if (item.option.strSprite != string.Empty)
        {
            imgContent.sprite = Resources.Load<Sprite>("flag/" + item.option.strSprite.ToLower());
        }

        if (onClick != null)
        {
            onClick(item.option.value);
        }

        // Every selection closes the list and hides the mark, so the mark shows again only when
        // OnClick reopens the list.
        isOpen = false;

        tfCheck.gameObject.SetActive(isOpen);
        objScroll.SetActive(isOpen);
    }

    private void OnFlagLoaded(Sprite spr)
    {
        imgContent.sprite = spr;
    }

    public void OnClick()
    {
        isOpen = !isOpen;
        objScroll.SetActive(isOpen);
        // Made the last sibling so the opened list draws above the sibling UI elements.
        transform.SetAsLastSibling();
        tfCheck.gameObject.SetActive(isOpen);
    }
}

[System.Serializable]
public class DropDownOption
{
    public int value;

    public string strSprite;

    public string txt;

    public DropDownOption(int value, string txt, string strSprite)
    {
        this.txt = txt;
        this.strSprite = strSprite;
        this.value = value;
    }
}
