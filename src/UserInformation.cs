using ENET.API;
using UnityEngine;

/// <summary>
/// The signed-in user's data as the server last sent it, and the coin balance.
/// </summary>
public class UserInformation
{
    private static UserInformation instance;

    public static UserInformation Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UserInformation();
            }
            return instance;
        }
    }

    private UserData userData = new UserData { user = new UserData.User() };

    public UserData UserData
    {
        get { return userData; }
    }

    public int Coins
    {
        get { return userData.user.coin; }
    }

    public void SetUserData(UserData data)
    {
        userData = data;
    }

    /// <summary>
    /// Adds coin to the balance. isSync marks a balance the server has just set, so nothing new
    /// is credited.
    /// </summary>
    public void BalanceCoin(int coin, bool isSync)
    {
        userData.user.coin += coin;
        if (!isSync)
        {
            Debug.Log("Coins credited: " + coin + ", balance " + userData.user.coin);
        }
    }
}
