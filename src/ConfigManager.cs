/*
 * Lazily created singleton that keeps the shop packs and the free-coin timer for the whole game.
 * Init runs _Init only while no instance exists, so it must come before any read of Instance,
 * because that read creates one without setup. _Init requests the shop items and builds a hidden
 * persistent GameObject whose Dummy component runs the coroutines. Free coins follow a loop: a
 * request, a response that sets countDownCoin, a one-second countdown that raises
 * OnCountDownChange, and at zero a new request while the player holds fewer than 5 coins.
 */
using UnityEngine;
using System.Collections;
using ENET.API;
using System.Collections.Generic;

public class ConfigManager
{
    private static ConfigManager instance;
    public static ConfigManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConfigManager();
            }
            return instance;
        }
    }

    Coroutine coroutine;
    public event onAction<int> OnCountDownChange;

    public event onAction<int> OnNewWinner;

    public int countDownCoin;

    public List<ItemInfo> Visas = new List<ItemInfo>();

    public static void Init()
    {
        if (instance == null)
            Instance._Init();
    }

    void _Init()
    {
        LoadConfigFromServer();
        countDownCoin = 200;

        GameObject go = new GameObject("__ConfigManager__");
        // ConfigManager is not a MonoBehaviour, so its coroutines run on this component, and
        // DontDestroyOnLoad keeps them alive across scene loads.
        dummy = go.AddComponent<Dummy>();
        Object.DontDestroyOnLoad(go);
    }



    void LoadConfigFromServer()
    {
        APIConnector.Get_ShopItems(OnGetShopItemsResponse);
    }

    void OnGetShopItemsResponse(MessageWrapper wrapper)
    {
        if (wrapper.IsSuccess)
        {
            var message = wrapper.Message as GET_ShopItem.Response;
            // A failed response keeps the previous list.
            Visas = new List<ItemInfo>(message.data.packs);
        }
    }

    bool isGetCoin = false;
    public void StartGetCoin()
    {
        if (UserInformation.Instance.Coins < 5)
        {
            GetCoinFree();
        }
    }

    void GetCoinFree()
    {
        APIConnector.Get_FreeCoin(OnGetFreeCoinResponse);
    }

    void OnGetFreeCoinResponse(MessageWrapper wrapper)
    {
        var message = wrapper.Message as GET_FreeCoin.Response;
        if (wrapper.IsError)
        {
            APIConnector.ShowError(true);
            return;
        }
        if (wrapper.IsSuccess)
        {
            Debug.Log(JsonUtility.ToJson(wrapper));
            UserInformation.Instance.UserData.user.coin = message.data.coin;
            UserInformation.Instance.BalanceCoin(0, true);
            countDownCoin = message.data.next_free_coin_in_second;
            SetValueChange();
        }
        // When the status is above 1 and the player has fewer than 5 coins, the wait is reset to
        // GameConst.countDownGetCoinFree (100 seconds), so the countdown below retries later.
        if (wrapper.Message.status > 1)
        {
            APIConnector.ShowError(wrapper.IsError, wrapper.Message.status, wrapper.Message.errors);
            if (UserInformation.Instance.Coins < 5)
            {
                message.data.next_free_coin_in_second = GameConst.countDownGetCoinFree;
            }
        }
        if (message.data.next_free_coin_in_second != 0)
        {
            _CountDownCointFree(message.data.next_free_coin_in_second);
        }
    }

    void _CountDownCointFree(int fTime)
    {
        if (UserInformation.Instance.Coins >= 5)
        {
            return;
        }
        // Stopping the old coroutine keeps a single countdown running.
        if (coroutine != null)
            dummy.StopCoroutine(coroutine);
        countDownCoin = fTime;
        coroutine = dummy.StartCoroutine(CountDownCoinFree());
    }

    /// <summary>
    /// Example: fTime 3 raises OnCountDownChange with 2, 1 and 0, one second apart, and then asks
    /// again for a free coin.
    /// </summary>
    IEnumerator CountDownCoinFree()
    {
        while (countDownCoin > 0)
        {
            yield return new WaitForSeconds(1f);
            countDownCoin--;
            SetValueChange();
        }
        if (UserInformation.Instance.Coins < 5)
        {
            GetCoinFree();
        }
    }

    public void SetValueChange()
    {
        if (OnCountDownChange != null)
            OnCountDownChange(countDownCoin);
    }

    public bool isNewWin;

    Dummy dummy;

    public void NewWinner()
    {
        MusicControl.Instance.PlaySound();
        isNewWin = true;
        if (OnNewWinner != null)
            OnNewWinner(0);
    }

    class Dummy : MonoBehaviour
    {

    }
}
