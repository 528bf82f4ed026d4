// Stand-in for the Facebook SDK 6 (FB, FBResult and its delegates); it signs in one fixed stand-in account.
using System.Collections.Generic;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text = null, string error = null)
	{
		Text = text;
		Error = error;
	}

	/// <summary>null when the call succeeded.</summary>
	public string Error { get; private set; }
	public string Text { get; private set; }
}

public static class FB
{
	const string StandInUserId = "100000000000001";
	const string StandInToken = "standin-token";

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	/// <summary>"" when logged out.</summary>
	public static string UserId { get; private set; } = "";
	/// <summary>"" when logged out.</summary>
	public static string AccessToken { get; private set; } = "";

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	/// <summary>Opens a session for the stand-in account and calls back.</summary>
	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		UserId = StandInUserId;
		AccessToken = StandInToken;
		if (callback != null)
			callback(new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + UserId + "\",\"access_token\":\"" + AccessToken + "\"}"));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = "";
		AccessToken = "";
	}

	/// <summary>Posts nothing; calls back with a post id when logged in, else with an error.</summary>
	public static void Feed(
		string toId = "",
		string link = "",
		string linkName = "",
		string linkCaption = "",
		string linkDescription = "",
		string picture = "",
		string mediaSource = "",
		string actionName = "",
		string actionLink = "",
		string reference = "",
		Dictionary<string, string[]> properties = null,
		FacebookDelegate callback = null)
	{
		FBResult result = IsLoggedIn
			? new FBResult("{\"id\":\"" + UserId + "_1\"}")
			: new FBResult(null, "Not logged in");
		if (callback != null) callback(result);
	}
}
