using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System;

/// <summary>
/// Keeps one persistent instance across scene loads for Facebook login and sharing.
/// </summary>
public class FbLoginShare : MonoBehaviour
{
    public static FbLoginShare Instance;
    public Action FBLoggedIn;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            // Extra copies made when a scene loads again are destroyed so only the first instance
            // survives.
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        FbInit();
    }

    //Initialize the Facebook SDK
    public void FbInit()
    {
        FB.Init(InitCallback, OnHideUnity);
    }

    //FB Initialized Callback
    private void InitCallback()
    {
        FB.ActivateApp();
    }

    //Pause or resume the game when the Facebook UI is shown or hidden
    private void OnHideUnity(bool isGameShown)
    {
        // Time scale 0 freezes time-based gameplay while the Facebook overlay covers the game.
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }


    //Authentication Callback
    public void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;

            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
        }
        else
        {
        }
    }

    //Share Link Callback
    void ShareCallback(IShareResult result)
    {
        // A cancelled or failed share gives no hints.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else
        {

            // A successful share grants three hints, with or without a PostId.
            PlayerPrefs.SetInt("Hint", PlayerPrefs.GetInt("Hint") + 3);
            PlayerPrefs.SetInt("isFbPressed", 1);
            HintPopUpController.fbPressed = 1;
            NotificationBar.SharedNotificationBar.ShowNotification("You received 3 hints!", null);
        }
    }

    // Share Button function
    public void ShareLinkFb(string link, string title, string desc)
    {
        FB.ShareLink(
            new System.Uri(link),
            title,
            desc,
            null,
            ShareCallback);

    }

    //Login function
    public void LoginFb()
    {

        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");

        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }

    //Logout Function
    public void LogoutFb()
    {
        FB.LogOut();
    }
}
