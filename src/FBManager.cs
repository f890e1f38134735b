/*
 * Tracks Facebook login state and the player's display name. Awake initialises the SDK, and the
 * init callback tries a silent login when the FBLOG pref is 1. A login then runs AuthCallback and
 * a Graph "me?fields=name" request, and NameCallback stores the name and sets both prefs. isDone
 * goes false when a flow starts and true when it ends, so callers can poll it. LogIn acts as a
 * toggle, logging out instead when a session is already active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FBManager : MonoBehaviour {
    public bool succesLogin;
    public bool isDone, PostDone;
    public Sprite tempImg;
    private Texture2D tex;


    private string fbname = "Anonymous";

    public string Name {
        get { return fbname; }
  
    }

	private void Awake(){
        if (!FB.IsInitialized)
        {
            // OnHideUnity is registered as the SDK's hide callback.
            FB.Init(InitCallBack, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    private void InitCallBack()
    {
        if (FB.IsInitialized )
        {
            FB.ActivateApp();
            IsLogIn();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Game time freezes while the game is hidden and is set back to 1 when it is shown,
            // whatever value it had before.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void LogIn()
    {
        // With no network nothing happens, and isDone keeps its previous value.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            
            isDone = false;
            if (!FB.IsLoggedIn){
                var permissions = new List<string>() { "public_profile", "email" };
                FB.LogInWithReadPermissions(permissions, AuthCallback);
                
            }
            else
            {
                FB.LogOut();
                fbname = "Anonymous";
                // Clearing FBLOG means IsLogIn on the next launch skips the automatic login.
                PlayerPrefs.DeleteKey("FBLOG");
                PlayerPrefs.DeleteKey("FBNAME");
                PlayerPrefs.Save();
                
                isDone = true;
            }
            
        }
    }

    public void ShareLink(int score) {

        // The score follows a space, so 42 gives "Beat my score 42".
        FB.ShareLink(
            new Uri("https://play.google.com/store/apps/details?id=com.drarito.taptapswitchcolor"),  
            "Tap-Tap Switch Color", 
            "Beat my score " + score.ToString(), 
            null, 
            ShareCallback
            );
    }

    public void ShareCallback(IShareResult result)
    {
        
    }

    public void IsLogIn()
    {
        
        isDone = false;
        // FBLOG is set to 1 only by NameCallback after the name has been read successfully.
        if (PlayerPrefs.GetInt("FBLOG", 0) == 1)
        {
            var permissions = new List<string>() { "public_profile", "email" };
            FB.LogInWithReadPermissions(permissions, AuthCallback);

        }
        else
        {
            
            fbname = "Anonymous";
            isDone = true;
        }
           
    }

    private void AuthCallback(ILoginResult result)
    {
        
        if (FB.IsLoggedIn)
        {
            FB.API("me?fields=name", HttpMethod.GET, NameCallback, new Dictionary<string, string>());
        }
        else
        {
            // A failed or cancelled login resets the name but leaves the stored prefs untouched.
            fbname = "Anonymous";
            isDone = true;
        }
           
    }
    private void NameCallback(IGraphResult result)
    {
        IDictionary<string, object> dict;

        
        // On a cancelled or failed request, fbname and the prefs keep their earlier values.
        if (!result.Cancelled && string.IsNullOrEmpty(result.Error))
        {
            dict = result.ResultDictionary;

            fbname = dict["name"].ToString();

            PlayerPrefs.SetInt("FBLOG", 1);
            PlayerPrefs.SetString("FBNAME", fbname);
            PlayerPrefs.Save();

        }
        // Set on every path, so pollers stop waiting even when the request failed.
        isDone = true;
        
    }
    


}
