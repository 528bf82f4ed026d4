/*
 * Persistent singleton that wraps the Facebook SDK calls for initialisation, login, logout and
 * feed sharing. Login goes straight to WebServiceManager.FBLogin when a session already exists.
 * Otherwise it opens the SDK login and hands the result to LoginCallback, which shows a popup on
 * error or cancel and otherwise ends in the same FBLogin call. lastResponse keeps a text
 * description of the most recent login outcome.
 */
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	#region Singleton

	private static FacebookManager _instance = null;

	/// <summary>
	/// Returns the one instance, found lazily: an existing one in the scene if there is one,
	/// otherwise a new GameObject named FacebookManager that survives scene loads.
	/// </summary>
	public static FacebookManager instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;

				if (!_instance)
				{
					var obj = new GameObject();

					obj.name = "FacebookManager";

					_instance = obj.AddComponent(typeof(FacebookManager)) as FacebookManager;

					DontDestroyOnLoad(obj);
				}

			}

			return _instance;
		}
	}

	/// <summary>
	/// The first instance to wake takes the static slot. Any later duplicate destroys its own
	/// GameObject, so only one manager remains.
	/// </summary>
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad (this);
		}
		else
		{
			if (this != _instance)
				Destroy(gameObject);
		}
	}

	#endregion



    internal bool isLoggedThroughFB;
    internal bool isFbInitCalledOnce;
    protected string lastResponse = string.Empty;

    #region API_CALLS

    #region FB_INIT
    internal void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }
    void OnInitComplete()
    {

    }
    void OnHideUnity(bool isGameShown)
    {

    }
    #endregion FB_INIT

    #region FB_LOGIN
    internal void CallFBLogin()
    {
        // A session that is already logged in skips the SDK dialog. If the SDK is not yet
        // initialised, the call falls through to the retry popup, so CallFBInit must have finished
        // first.
        if (FB.IsLoggedIn)
        {
            WebServiceManager.instance.FBLogin();
        }
        else if (FB.IsInitialized && !FB.IsLoggedIn)
        {
            // Asks for three permissions in one comma-separated string.
            FB.Login("public_profile,email,user_friends", LoginCallback);
        }
        else
        {
            WebServiceManager.instance.ShowPopup(string.Empty, "Please Try Again!", "Dismiss");
            
        }

    }

    private void LoginCallback(FBResult result)
    {
        // An SDK error is checked before the login state. A result with no error and no session is
        // treated as the player cancelling.
        if (result.Error != null)
        {
            lastResponse = "Error Response:\n" + result.Error;
            
            WebServiceManager.instance.ShowPopup(string.Empty, "Please Try Again!", "Dismiss");
		    
            
        }
        else if (!FB.IsLoggedIn)
        {
            lastResponse = "Login cancelled by Player";
            WebServiceManager.instance.ShowPopup(string.Empty, "Login cancelled by Player!", "Dismiss");
            
           
            
        }
        else
        {
            
            lastResponse = "Login was successful!";
            FbLoginCallback(result);
            
        }
        
    }

	#endregion FB_LOGIN

    #region FB_LOG_OUT
	internal void CallFBLogout()
	{
		FB.Logout();

	}
    #endregion FB_LOG_OUT



    #region FB_LOGIN_DATA
    void FbLoginCallback(FBResult result)
    {
		WebServiceManager.instance.FBLogin();
	}
    #endregion FB_LOGIN_DATA

    #region FB_SHARE
    internal void CallFBShare()
    {
        // Posts to the logged-in user's own feed. Any exception thrown while starting the post is
        // caught and dropped.
        try
        {
            FacebookDelegate callback = FBShareCallback;
            FB.Feed(
                toId: FB.UserId,
                link: "https://www.google.co.in/",
                linkName: "WOW SHARE",
                linkCaption: "Work Out World",
                linkDescription: "Description",
                picture: "http://www.thebusinessofsports.com/wp-content/uploads/2010/10/facebook-icon-200x200.png",
                mediaSource: string.Empty,
                actionName: string.Empty,
                actionLink: string.Empty,
                reference: string.Empty,
                properties: null,
                callback: callback
                );

        }
        catch (System.Exception)
        {


        }
        
    }
    void FBShareCallback(FBResult result)
    {
    }

    #endregion FB_SHARE

    #endregion API_CALLS


}
