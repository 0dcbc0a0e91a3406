/*
 * Exercises APIConnector calls at scene start: it logs in, waits two seconds, then requests a
 * password change, logging results to the console.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ENET.API;

public class TestAPI : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Process());
    }

    /// <summary>
    /// The two-second wait is a fixed delay and does not wait for OnLoginCallback, so the password
    /// change may be sent before the login's user data is stored.
    /// </summary>
    IEnumerator Process()
    {
        TestLogin();
        yield return new WaitForSeconds(2f);
        TestChangePassword();
    }

    void TestRegister()
    {
        APIConnector.Post_Register("abc@gmail.com", "testapi", "123456", string.Empty, "0900000001", "12/12/2012", 1, "VN", OnRegisterCallback);
    }

    /// <summary>
    /// Each callback casts msg.Message to the matching response type only after IsSuccess, then
    /// logs fields from it.
    /// </summary>
    void OnRegisterCallback(MessageWrapper msg)
    {
        if (msg.IsSuccess)
        {
            Debug.Log("Success");
            var data = (POST_Register.Response)msg.Message;
            Debug.Log(data.message);
            Debug.Log(data.data.token);
            Debug.Log(data.data.user.coin);
        }
        else
        {
            Debug.Log("failed");
        }

    }


    void TestLogin()
    {
        APIConnector.Post_Login("abc123@gmail.com", "123456", OnLoginCallback);
    }

    void OnLoginCallback(MessageWrapper msg)
    {
        if (msg.IsSuccess)
        {
            Debug.Log("Success");
            var data = (POST_Login.Response)msg.Message;
            Debug.Log(data.message);
            Debug.Log(data.data.token);
            // Hands the login data to UserInformation, the same store ConfigManager reads coins
            // from.
            UserInformation.Instance.SetUserData(data.data);

        }
        else
        {
            Debug.Log("failed");
        }

    }

    void TestForgotPassword()
    {
        APIConnector.Post_ForgotPassword("abc@gmail.com", OnForgotPasswordCallback);
    }

    void OnForgotPasswordCallback(MessageWrapper msg)
    {
        if (msg.IsSuccess)
        {
            Debug.Log("Success");
            var data = (POST_ForgotPassword.Response)msg.Message;
            Debug.Log(data.message);
        }
        else
        {
            Debug.Log("Failed");
        }
    }

    void TestChangeCountryCode()
    {
        APIConnector.Post_ChangeCountry("VN", OnChangeCountryCode);
    }

    /// <summary>
    /// Only success is logged; a failure produces no output.
    /// </summary>
    void OnChangeCountryCode(MessageWrapper msg)
    {
        if (msg.IsSuccess)
        {
            Debug.Log("Success");
        }
    }

    void TestGetListCategory()
    {
        APIConnector.Get_ListCategory(OnAction);
    }

    void TestChangePassword()
    {
        APIConnector.Post_ChangePassword("123456", "123456",OnAction);
    }

    /// <summary>
    /// Shared callback for the category listing and the password change; it ignores the response.
    /// </summary>
    void OnAction(MessageWrapper msg)
    {

    }
}
