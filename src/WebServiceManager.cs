/*
 * Talks to the game's HTTP backend and sends the results into the rest of the game. Most features
 * have three parts: a public Call... method that checks and sets the _ishitting busy flag and
 * shows a progress dialog; a coroutine that posts a WWWForm, usually with an "action" field, and
 * waits for the reply; and a Decode... method that parses the JSON with MiniJSON, branches on
 * error_code and writes into GameManager, UserInfoDetailC, PlayerPrefs or a screen handler. The
 * busy flag is cleared before decoding, so a decoder can chain another guarded call such as
 * CallUserInfoDetail, and isBackground lets such a chained refresh skip the blocking dialog. Two
 * coroutines restart themselves to poll user info and hunger state, and the parsed hunger push
 * times go to PushNotificationHandler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A single instance, kept across scene loads, holds every request and its decoder. Every coroutine
/// runs on this component, so destroying its GameObject stops every request and both polling loops.
/// </summary>
public class WebServiceManager : MonoBehaviour
{
	#region variables declaration
	private const string BASE_URL = "https://api.fitnessgame.example/";
	/// <summary>
	/// The user endpoint serves many operations: login, sign-up, account info, user info, muscle
	/// detail, contact, reset, restore/revive, password change and hunger push. The "action" form
	/// field picks the operation on the server.
	/// </summary>
	private const string USER_URL = "https://api.fitnessgame.example/user/post";
	/// <summary>
	/// The name-availability request posts only a "name" field and sends no "action" field, unlike
	/// the shared user endpoint.
	/// </summary>
	private const string CHECK_USER_NAME_AVAIL_URL = "https://api.fitnessgame.example/user/checkusernameexist";
	/// <summary>
	/// The eat, train, sleep, work and shop endpoints each take their own posts, but every request
	/// to them still carries an "action" field naming the operation.
	/// </summary>
	private const string EAT_URL = "https://api.fitnessgame.example/eat/post";
	private const string TRAIN_POST_URL = "https://api.fitnessgame.example/train/post";
	private const string SLEEP_POST_URL = "https://api.fitnessgame.example/sleep/post";
	private const string WORK_POST_URL = "https://api.fitnessgame.example/work/post";
	private const string SHOP_POST_URL = "https://api.fitnessgame.example/shop/post";
	
	/// <summary>
	/// Set by DecodeFBLogin for a new Facebook user: true when the server returned an empty email,
	/// false when an email is already known. OnUserSignUpComplete and a successful Facebook login
	/// put it back to true.
	/// </summary>
	internal bool isFbUserEmail = true;
	/// <summary>
	/// True only between a Facebook login that returned error_code "2" and the next sign-up
	/// completion or full login, both of which clear it.
	/// </summary>
	internal bool isNewFbUser=false;
	
	/// <summary>
	/// Written only by the foreground user-info path. It becomes false when that request fails in
	/// transport or its decode throws, and true once a decode completes, even when the reply
	/// carried error_code "1".
	/// </summary>
	private bool _internetStatus = true;
	/// <summary>
	/// Busy flag for the guarded Call... methods: while it is true they return without doing
	/// anything, so at most one guarded request runs at a time. Each guarded coroutine clears it as
	/// soon as the reply arrives, before decoding. Login, background, coin, restore/revive and skin
	/// requests never check it.
	/// </summary>
	private bool _ishitting=false;
	/// <summary>
	/// Once set, user-info decodes stop switching the player to the work or sleep screen. Only
	/// ResetFunctionality clears it again.
	/// </summary>
	private bool _isFirstRunDone=false;
	/// <summary>
	/// Filled by DecodeGetCharacterSkinValues with the picture location from the server, then read
	/// by LoadSkin.
	/// </summary>
	private string skinImageUrl = string.Empty;
	private static WebServiceManager _instance;
	
	/// <summary>
	/// Reassigned from MainScriptReference at the start of every achievement decode. Until the
	/// first such decode it is unset.
	/// </summary>
	internal HomeScreenHandler homeScrObj;
	#endregion
	#region public members
	/// <summary>
	/// Each member name must match a coroutine method in this class exactly. CallService starts the
	/// coroutine by its name string, so renaming one side compiles but fails at run time.
	/// </summary>
	public enum serviceName
	{
		Login,
		SignUp,
		ForgotPasswordUserName,
		ForgotPasswordEmail,
		CheckNameAvail
	}
	
	public serviceName serName; // set the Enum from Editor
	/// <summary>
	/// One-shot flag that callers set right before a chained refresh (CallUserInfoDetail or
	/// CallWakeupUser). ShowProgressBar then shows no dialog and does not block input, and
	/// HideProgressBar resets the flag to false the first time it sees it true.
	/// </summary>
	internal bool isBackground = false;
	/// <summary>
	/// Read-only view of _internetStatus. Only the user-info requests and their decoders update it.
	/// </summary>
	public bool internetStatus {
		
		get {
			return _internetStatus;
		}

	}
	
	/// <summary>
	/// Exposes the _ishitting busy flag, so callers can tell whether a guarded request is still
	/// waiting for its reply.
	/// </summary>
	public bool webSerRunningStatus {
		
		get{ return 	_ishitting;}
	}
	
	/// <summary>
	/// Returns the live singleton. It first uses the cached field, then searches the loaded scenes,
	/// and only as a last resort builds a new GameObject named "WebServiceManager" with this
	/// component attached.
	/// </summary>
	public static WebServiceManager instance {
		
		get{
			// Unity overloads the bool conversion, so a destroyed component counts as missing here
			// and a replacement is looked up or created.
			if (!_instance) {
				// check if an WebServiceManager is already available in the scene graph
				_instance = FindObjectOfType (typeof(WebServiceManager))as WebServiceManager;
				
				// nope, create a new one
				if (!_instance) {
					GameObject obj = new GameObject ();
					obj.name = "WebServiceManager";
				
					// AddComponent runs Awake straight away. Awake already sees a null _instance,
					// stores this component and marks it persistent, so this assignment only
					// stores the same reference again.
					_instance = obj.AddComponent (typeof(WebServiceManager))as WebServiceManager;
					// mark the game object - don't destroy it on load
					DontDestroyOnLoad (obj);
				}
			}
		
			return _instance;
		}
			
		}
	#endregion
	#region  define mono abstract methods
	/// <summary>
	/// The first instance to wake becomes the singleton and survives scene loads. Any later copy
	/// destroys its whole GameObject, so other components on that object are removed with it.
	/// </summary>
	void Awake ()
	{
	
		if (_instance == null) {
			_instance = this;
			// Called on a component, DontDestroyOnLoad keeps the component's whole GameObject
			// hierarchy across scene loads.
			DontDestroyOnLoad (this);
		} else {
			if (this != _instance) {
				Destroy (this.gameObject);
			}
		}
	
		// to make it sure that app does not sleep on android or IOS 
		Application.runInBackground = true;
	
	}

	#endregion
	#region webservice calling methods
	/// <summary>
	/// StartCoroutine with a string looks up a coroutine method on this MonoBehaviour by name.
	/// Login, SignUp, ForgotPasswordUserName, ForgotPasswordEmail and CheckNameAvail are the
	/// methods reached this way.
	/// </summary>
	public void CallService (serviceName s)
	{
		StartCoroutine (s.ToString ());
	}
	#region sign in service
	//
	private IEnumerator Login ()
	{
		// Uses the login screen's own progress bar instead of ShowProgressBar, so neither
		// _ishitting nor isBackground is touched and repeated taps can start overlapping logins.
		LoginScriptReference.instance.ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "zymmeLogin");
		webForm.AddField ("name", GameManager.instance.UserName);
		webForm.AddField ("password", GameManager.instance.password);
		WWW upload = new WWW (USER_URL, webForm);
		// Suspends the coroutine until the request finishes. upload.error is non-null when the
		// transport failed; a server-side failure still arrives as text and is handled by the
		// decoder.
		yield return upload;
		// hide the loading bar here
		LoginScriptReference.instance.HideProgressBar ();
		if (upload.error == null) {
			DecodeLoginValues (upload.text);
		} else {
			// no internet connection or the server may be down
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");		
		}
		// Releases the request only after the decoder has used upload.text.
		upload.Dispose ();
	}
	
	// to show the popup according to the data which user entered 
	private void DecodeLoginValues (string upload)
	{
		try {
			// error_code "0" signs the user in. "1" and "2" both count as a failed attempt. Any
			// other code changes nothing and shows nothing. A missing key or a reply that is not
			// JSON ends in the catch, which shows the network message.
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "0") {
				GameManager.instance.email = N ["email"].ToString ();
				GameManager.instance.UserName = N ["name"].ToString ();
				GameManager.instance.gender = N ["gender"].ToString ();
				// Convert.ToInt32 on the string form throws for a non-numeric "skin" or "head".
				// Fields assigned above it stay set, and the catch shows the network popup.
				GameManager.instance.skinType = Convert.ToInt32 (N ["skin"].ToString());
				GameManager.instance.faceType = Convert.ToInt32 (N ["head"].ToString ());
				// The server id is saved in PlayerPrefs and flushed with Save before
				// GameManager.UserId is set, so a later start can find the stored id even if the
				// login screen is never left.
				PlayerPrefs.SetString ("user_id", N ["id"].ToString ());
				PlayerPrefs.Save ();
				GameManager.instance.UserId = N ["id"].ToString ();
				// Runs only after every profile field above has parsed, so the next panel sees a
				// complete user.
				LoginScriptReference.instance.loginHnadler.ChangePanelAfterLogin ();
			} else if (N ["error_code"].ToString () == "2") {
				// user isn't registered to the facebook
				LoginScriptReference.instance.loginHnadler.AfterFailedAttempt ();	
			} else if (N ["error_code"].ToString () == "1") {
				// password does not match
				LoginScriptReference.instance.loginHnadler.AfterFailedAttempt ();
			}
			N = null;
		} catch (Exception e) {
			// Any exception during decoding, including a parse error or a missing key, lands here,
			// so a bad reply looks the same to the player as a dropped connection.
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");		
		}
		
	}
	#endregion	
	#region sign up webservice
	//
	private IEnumerator SignUp ()
	{	
		// Like Login, this request is unguarded and only shows the login screen's progress bar.
		LoginScriptReference.instance.ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "zymmeSignup");
		webForm.AddField ("email", GameManager.instance.email);
		webForm.AddField ("password", GameManager.instance.password);
		webForm.AddField ("name", GameManager.instance.UserName);
		webForm.AddField ("gender", GameManager.instance.gender);
		// skinType and faceType go through the int overload of AddField, which sends them as
		// decimal text.
		webForm.AddField ("skin", GameManager.instance.skinType);
		webForm.AddField ("head", GameManager.instance.faceType);
		// The "newUser" preference is written and saved before the request is sent, so it changes
		// whatever the sign-up result turns out to be.
		PlayerPrefs.SetInt ("newUser", 0 );
		PlayerPrefs.Save ();
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		// hide the loading bar here
		LoginScriptReference.instance.HideProgressBar ();
		if (upload.error == null) {
			DecodeSignUpResponse (upload.text);
		} else {
			// no internet connection or the server may be down
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");	
		}
		upload.Dispose ();
	}
	#endregion
	#region forgot password service
	/// <summary>
	/// Both forgot-password requests post the same action to the user endpoint. They differ only in
	/// whether a username or an email identifies the account, and both replies go to DecodeForgot.
	/// </summary>
	private IEnumerator ForgotPasswordUserName ()
	{
		LoginScriptReference.instance.ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "forgotPassword");
		webForm.AddField ("name", GameManager.instance.ForgottenUsername);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		// hide the loading bar here
		LoginScriptReference.instance.HideProgressBar ();
		if (upload.error == null) {
			DecodeForgot (upload.text);
		} else {
			// no internet connection or the server may be down
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Same flow as ForgotPasswordUserName, but identifies the account by the email the player
	/// entered.
	/// </summary>
	private IEnumerator ForgotPasswordEmail ()
	{
		LoginScriptReference.instance.ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "forgotPassword");
		webForm.AddField ("email", GameManager.instance.ForgottenEmail);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		// hide the loading bar here
		LoginScriptReference.instance.HideProgressBar ();
		if (upload.error == null) {
			DecodeForgot (upload.text);
		} else {
			// no internet connection or the server may be down
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");	
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "1" and "2" both report failure. Every other code, including a missing "0",
	/// reports success to the forgot-password screen.
	/// </summary>
	public void DecodeForgot (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				LoginScriptReference.instance.forgot.OnFailedService ();
			} else if (N ["error_code"].ToString () == "2") {
				LoginScriptReference.instance.forgot.OnFailedService ();
			} else {
				LoginScriptReference.instance.forgot.OnSuccessService ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");		
		}
	}
	#endregion
	// decode the user sign up
	private void DecodeSignUpResponse (string upload)
	{
		// Any error_code other than "1" counts as success. The returned id goes to PlayerPrefs and
		// GameManager, then OnUserSignUpComplete starts a background user-info fetch before the
		// success screen shows.
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				LoginScriptReference.instance.createAcc.FailedSignUp ();
			} else {
				PlayerPrefs.SetString ("user_id", N ["id"].ToString ());
				GameManager.instance.UserId = N ["id"].ToString ();
				OnUserSignUpComplete ();
				LoginScriptReference.instance.createAcc.SuccessfulSignUp ();
			}
			N = null;	
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");	

		}
		
	}
	#region Check Name Avail Service
	//
	public IEnumerator CheckNameAvail ()
	{
		// Public coroutine: besides CallService, other classes can start it directly, and it never
		// checks _ishitting.
		LoginScriptReference.instance.ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("name", GameManager.instance.UserName);
		// This endpoint reads only the name field, so it can run before the player has a user id.
		WWW upload = new WWW (CHECK_USER_NAME_AVAIL_URL, webForm);
		yield return upload;
		// hide the loading bar here
		LoginScriptReference.instance.HideProgressBar ();
		if (upload.error == null) {
			DecodeCheckNameAvail (upload.text);
		} else {
			// no internet connection or the server may be down
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");	
			
		}	
		upload.Dispose ();
	}
	
	// to show the popup according to the data which user entered 
	private void DecodeCheckNameAvail (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			// error_code "1" gives the negative continue response. Any other code, or a missing
			// "0", gives the positive one.
			if (N ["error_code"].ToString () == "1") {
				LoginScriptReference.instance.nameUrChampScript.ContinueResponseNegative ();
			} else {
				LoginScriptReference.instance.nameUrChampScript.ContinueResponsePositive ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");	
		}
		
	}
	#endregion
	#region Home Screen services
	//
	internal void MyAccountButtonPressed ()
	{
		// Not guarded by _ishitting. The dialog comes up at once, and on success it is hidden only
		// after every section of the reply has been copied.
		ShowProgressBar ();
		StartCoroutine (FetchMyAccountDetails ());
	}
	
	private IEnumerator FetchMyAccountDetails ()
	{
		
		WWWForm accountDetailForm = new WWWForm ();
		accountDetailForm.AddField ("action", "accountInfo");
		accountDetailForm.AddField ("user_id", GameManager.instance.UserId);
		WWW www = new WWW (USER_URL, accountDetailForm);
		yield return www;
		// On transport failure the dialog is hidden here. On success the decoder hides it after
		// filling UserInfoDetailC.
		if (www.error == null) {
			DecodeMyAccountDetails (www.text);
		} else {
			HideProgressBar ();
			ShowPopup (string.Empty, "Network Failure", "Dismiss");
		}
		www.Dispose ();
	}
	
	// decode my accout detail
	private void DecodeMyAccountDetails (string upload)
	{
		// Reads four nested objects in order (UserData, userDetailData, workdata, costData) and
		// copies only the listed keys into UserInfoDetailC. Unknown keys are ignored. A missing
		// section or a bad number throws; the empty catch then skips the rest, including hiding
		// the dialog and updating the account screen.
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
			} else {
				// decode userdata details
				IDictionary section = (IDictionary)N ["UserData"];
				// Keys are matched exactly. A renamed server field silently leaves the matching
				// UserInfoDetailC value as it was.
				foreach (DictionaryEntry entry in section) {
					switch (entry.Key.ToString ()) {
					case "user_name":
						UserInfoDetailC.user_name = entry.Value.ToString ();
						break;
					case "user_email":
						UserInfoDetailC.email = entry.Value.ToString ();
						break;
					}
				}
				// Empties the decoded section before moving on. N still refers to it, so nothing
				// later can read the cleared data.
				section.Clear ();
				section = (IDictionary)N ["userDetailData"];
				foreach (DictionaryEntry entry in section) {
			        switch (entry.Key.ToString ()) {
					case "experience":
						UserInfoDetailC.experience = entry.Value.ToString ();
						break;
					case "muscle_level_pecs":
						// int.Parse throws on a non-numeric or null value. The exception leaves
						// the foreach, so every key after it in that section and all later
						// sections are skipped.
						UserInfoDetailC.muscle_level_pecs = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_abs":
						UserInfoDetailC.muscle_level_abs = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_forearms":
						UserInfoDetailC.muscle_level_forearms = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_quads":
						UserInfoDetailC.muscle_level_quads = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_biceps":
						UserInfoDetailC.muscle_level_biceps = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_triceps":
						UserInfoDetailC.muscle_level_triceps = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_shoulders":
						UserInfoDetailC.muscle_level_shoulders = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_upperback":
						UserInfoDetailC.muscle_level_upperback = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_lowerback":
						UserInfoDetailC.muscle_level_lowerback = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_glutes":
						UserInfoDetailC.muscle_level_glutes = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_calves":
						UserInfoDetailC.muscle_level_calves = int.Parse (entry.Value.ToString ());
						break;
					case "muscle_level_hamstrings":
						UserInfoDetailC.muscle_level_hamstrings = int.Parse (entry.Value.ToString ());
						break;
					case "power":
						UserInfoDetailC.power = int.Parse (entry.Value.ToString ());
						break;
					case "endurance":
						UserInfoDetailC.endurance = int.Parse (entry.Value.ToString ());
						break;
					case "balanced":
						UserInfoDetailC.balanced = int.Parse (entry.Value.ToString ());
						break;
					case "mealSnackConsume":
						// mealSnackConsume is the only numeric field that may be null. A null
						// leaves mealConsumed unchanged instead of throwing.
						if (entry.Value != null) {
							UserInfoDetailC.mealConsumed = int.Parse (entry.Value.ToString ());
						}
						break;
					}
				}
				section.Clear ();
				section = (IDictionary)N ["workdata"];
				foreach (DictionaryEntry entry in section) {
					switch (entry.Key.ToString ()) {
					case "title":
						UserInfoDetailC.workTitle = entry.Value.ToString ();
						break;
					}
				}
				section.Clear ();
				section = (IDictionary)N ["costData"];
				foreach (DictionaryEntry entry in section) {
					switch (entry.Key.ToString ()) {
					case "energy":
						UserInfoDetailC.energy = entry.Value.ToString ();
						break;
					case "hunger":
						UserInfoDetailC.hunger = entry.Value.ToString ();
						break;
					case "strength":
						UserInfoDetailC.strength = entry.Value.ToString ();
						break;
					case "level":
						UserInfoDetailC.level = entry.Value.ToString ();
						break;
					case "costs":
						UserInfoDetailC.costs = entry.Value.ToString ();
						break;
					}
				}
				section.Clear ();
				// The dialog is hidden and the account screen refreshed only after all four
				// sections decode without error.
				HideProgressBar ();
				MainScriptReference.instance.homeScreenHandler.UpdateMyAccount ();
			}
			
		} catch (Exception e) {
		}
	}
	
	/// <summary>
	/// Unguarded like MyAccountButtonPressed. The dialog is shown here and hidden by
	/// FetchAchievementData after decoding.
	/// </summary>
	internal void AchievementBtnPressed ()
	{
		ShowProgressBar ();
		StartCoroutine (FetchAchievementData ());
	}
	
	private IEnumerator FetchAchievementData ()
	{
		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddField ("action", "zymmeAchievement");
		wwwForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, wwwForm);
		yield return upload;
		if (upload.error == null) {
			// Decoding runs before the dialog is hidden, so the achievement items are already
			// updated when input comes back.
			DecodeAchievementData (upload.text);
			HideProgressBar ();
		} else {
			HideProgressBar ();
			ShowPopup (string.Empty, "Network Failure", "Dismiss");	
			
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Each achievement key maps to one named item on the home screen. When its value is "1", the
	/// item becomes fully opaque, its toggle turns on, and a PlayerPrefs flag of the same name is
	/// set to 1. Values other than "1" leave the item as it is, so an earned achievement is never
	/// turned off here.
	/// </summary>
	private void DecodeAchievementData (string upload)
	{
		try {
			// Refreshed on every decode so the home screen handler current at that moment is used.
			homeScrObj = MainScriptReference.instance.homeScreenHandler;
			GameObject currItem;
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			// Only error_code "0" touches the items. Any other code, or an exception, does nothing
			// and shows no message.
			if (N ["error_code"].ToString () == "0") {
				IDictionary N1 = (IDictionary)N ["achievementData"];
				foreach (DictionaryEntry entry in N1) {
					switch (entry.Key.ToString ()) {
					case "level10":
						// For example, "level10": "1" finds the "RookieChild" item, makes it fully
						// opaque, ticks its toggle, and sets the RookieChild preference to 1 if it
						// was still 0.
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("RookieChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							// GetInt returns 0 for a key that was never written, so the first
							// unlock writes 1 and later decodes leave it alone.
							if(PlayerPrefs.GetInt("RookieChild")==0)
								PlayerPrefs.SetInt("RookieChild",1);
				
						}
						break;
					case "level20":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("AmateurChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("AmateurChild")==0)
								PlayerPrefs.SetInt("AmateurChild",1);
				
						}
						break;
					case "level30":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("ProChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("ProChild")==0)
								PlayerPrefs.SetInt("ProChild",1);
				
						}
						break;
					case "level40":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("MasterChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("MasterChild")==0)
								PlayerPrefs.SetInt("MasterChild",1);
				
						}
						break;
					case "level50":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("WarriorChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("WarriorChild")==0)
								PlayerPrefs.SetInt("WarriorChild",1);
				
						}
						break;
					case "musclegrouplevel10":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("NoSkipChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("NoSkipChild")==0)
								PlayerPrefs.SetInt("NoSkipChild",1);
				
						}
						break;
					case "max_musle_group":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("UltimateChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("UltimateChild")==0)
								PlayerPrefs.SetInt("UltimateChild",1);
				
						}
						break;
					case "supplement50":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("SupplementChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("SupplementChild")==0)
								PlayerPrefs.SetInt("SupplementChild",1);
				
						}
						break;
					case "meals10":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("MealChefChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("MealChefChild")==0)
								PlayerPrefs.SetInt("MealChefChild",1);
				
						}
						break;
					case "snacks10":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("SnackChefChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("SnackChefChild")==0)
								PlayerPrefs.SetInt("SnackChefChild",1);
				
						}
						break;
					case "accessories5":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("GearedUpChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("GearedUpChild")==0)
								PlayerPrefs.SetInt("GearedUpChild",1);
				
						}
						break;
					case "ConsumeMeals500":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("FoodLoveChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("FoodLoveChild")==0)
								PlayerPrefs.SetInt("FoodLoveChild",1);
				
						}
						break;
					case "CompleteExercises500":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("TrainChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("TrainChild")==0)
								PlayerPrefs.SetInt("TrainChild",1);
				
						}
						break;
					case "coins40000":
						if (entry.Value.ToString () == "1") {
							currItem = homeScrObj.GetItem ("MoneyChild");
							homeScrObj.GetWidget (currItem).alpha = 1.0f;
							homeScrObj.GetToggle (currItem).value =true;
							if(PlayerPrefs.GetInt("MoneyChild")==0)
								PlayerPrefs.SetInt("MoneyChild",1);
				
						}
						break;
					}
				}
				// Clears the achievement dictionary once every entry has been applied.
				N1.Clear ();
			}
		} catch (Exception d) {
		}
	}
	
	
	/* Eat, Drink, Sleep, Work, Rest Service Calls */
	
	public void CallGettingMealSnack ()
	{
		// Guarded request: a second tap while any guarded request is waiting is ignored. The flag
		// is released by GettingMealSnack as soon as the reply arrives.
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			// The coroutine comes from the singleton but runs on this component. With the Awake
			// rule these are normally the same object.
			StartCoroutine (instance.GettingMealSnack ());
		}
	}
	
	private IEnumerator GettingMealSnack ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "gettingMealSnack");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		// Cleared before decoding so the decoder, or anything it triggers, can start another
		// guarded call.
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeGettingMealSnack (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
		upload.Dispose ();
	}
	/// <summary>
	/// Rebuilds the meal/snack list from the "data" array and turns each entry's "difference" text
	/// into seconds, the same way StringToSeconds does. Then it refreshes the eat screen and starts
	/// the repeater when the timer count is positive. error_code "1" shows the server message
	/// instead.
	/// </summary>
	private void DecodeGettingMealSnack (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			string difference;
			string[] differenceParts;
			int secondsFromLastTime;
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				// The old list is cleared before it is replaced, so any other holder of a
				// reference to it also sees it empty.
				if (GameManager.instance.gettingMealSnackList != null)
					GameManager.instance.gettingMealSnackList.Clear ();
				GameManager.instance.gettingMealSnackList = new List<GameManager.GettingMealSnackEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					difference = N2 ["difference"].ToString ();
					// split the diff_string
					differenceParts = difference.Split (':');
					// Fields 0 and 1 are ignored; fields 2–5 are days, hours, minutes and seconds.
					// For example "0:0:1:2:3:4" gives 86400 + 7200 + 180 + 4 = 93784. Fewer than
					// six fields throws, and the catch shows the network popup.
					secondsFromLastTime = int.Parse (differenceParts [2]) * 24 * 60 * 60 + int.Parse (differenceParts [3]) * 60 * 60 + int.Parse (differenceParts [4]) * 60 + int.Parse (differenceParts [5]);
					GameManager.instance.gettingMealSnackList.Add (new GameManager.GettingMealSnackEntity (N2 ["meal_snack"].ToString (), N2 ["status"].ToString (), N2 ["date_time_track"].ToString (), N2 ["level"].ToString (), secondsFromLastTime));
				}
				// setFoodState runs first, and only then is noOfTimerCount checked to decide
				// whether MainScriptReference starts its repeater.
				MainScriptReference.instance.eatScreenHandler.setFoodState ();
				if (GameManager.instance.noOfTimerCount > 0) {
					MainScriptReference.instance.StartRepeater ();
				}

			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");

		}
	}
	
	/// <summary>
	/// Same request as CallGettingMealSnack, but with no busy check, no dialog and no popup, so it
	/// can run during another request.
	/// </summary>
	public void CallGettingMealSnackInBackGround ()
	{
		StartCoroutine (instance.GettingMealSnackInBackGround ());
	}	
	
	internal IEnumerator GettingMealSnackInBackGround ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "gettingMealSnack");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		if (upload.error == null) {
			DecodeGettingMealSnackInBackGround (upload.text);
		} 
		upload.Dispose ();
	}
	
	/// <summary>
	/// Rebuilds the meal/snack list the same way as DecodeGettingMealSnack, but does not touch the
	/// eat screen or the repeater. Errors, including error_code "1", pass silently.
	/// </summary>
	private void DecodeGettingMealSnackInBackGround (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			string difference;
			string[] differenceParts;
			int secondsFromLastTime;
			if (N ["error_code"].ToString () == "1") {
			} else {
				if (GameManager.instance.gettingMealSnackList != null)
					GameManager.instance.gettingMealSnackList.Clear ();
				GameManager.instance.gettingMealSnackList = new List<GameManager.GettingMealSnackEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					difference = N2 ["difference"].ToString ();
					// split the diff_string
					differenceParts = difference.Split (':');
					secondsFromLastTime = int.Parse (differenceParts [2]) * 24 * 60 * 60 + int.Parse (differenceParts [3]) * 60 * 60 + int.Parse (differenceParts [4]) * 60 + int.Parse (differenceParts [5]);
					GameManager.instance.gettingMealSnackList.Add (new GameManager.GettingMealSnackEntity (N2 ["meal_snack"].ToString (), N2 ["status"].ToString (), N2 ["date_time_track"].ToString (), N2 ["level"].ToString (), secondsFromLastTime));
				}
			}
			N = null;
		} catch (Exception e) {
		}
	}
	
	
	// use meal/snack
	public void CallUseMealSnack (string type, string meal_snack)
	{
		// Guarded. The dialog is shown here and hidden by UseMealSnack before decoding.
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UseMealSnack (type, meal_snack));
		}
	}
	
	private IEnumerator UseMealSnack (string type, string meal_snack)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "useMealSnack");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("type", type);
		webForm.AddField ("meal_snack", meal_snack);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUseMealSnack (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// On success, opens the food-selected popup and then builds GameManager.useMealSnack from the
	/// "data" object. Which of "meal" or "snack" is present picks the prefix of the hunger and
	/// energy keys.
	/// </summary>
	private void DecodeUseMealSnack (string upload)
	{
		try {
			string mealOrSnack = string.Empty;

			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				// The popup is activated before the data is read, so a decode failure after this
				// point leaves it open behind the network message.
				GameManager.instance.ActivatePopUp(new GameObject[]{MainScriptReference.instance.eatScreenHandler.blocker, MainScriptReference.instance.eatScreenHandler.foodSelectedPopUp});
				IDictionary N1 = (IDictionary)N ["data"];
				// If both keys appear, the one enumerated last wins. If neither appears,
				// mealOrSnack stays empty, the lookup below finds no value, ToString throws, and
				// the catch shows the network popup.
				foreach (object key in N1.Keys) {
					if (key.Equals ("meal"))
						mealOrSnack = "meal";
					if (key.Equals ("snack"))
						mealOrSnack = "snack";
				}
				
				// With a "meal" key this reads "meal", "meal_hunger" and "meal_energy"; with
				// "snack" it reads "snack", "snack_hunger" and "snack_energy".
				GameManager.instance.useMealSnack = new GameManager.UseMealSnack (N1 ["level"].ToString (), N1 [mealOrSnack].ToString (), N1 ["meal_snack"].ToString (), N1 ["cost"].ToString (), N1 ["user_id"].ToString (), mealOrSnack, N1 [mealOrSnack + "_hunger"].ToString (), N1 [mealOrSnack + "_energy"].ToString ());

				MainScriptReference.instance.eatScreenHandler.ShowFoodIcon ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");

		}
	}
	
	// lock meal/snack
	public void CallLockMealSnack (string meal_snack, string status, string typeMorS)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (LockMealSnack (meal_snack, status, typeMorS));
		}
	}
	
	/// <summary>
	/// The status argument is posted and also handed to the decoder, which uses it to choose
	/// between a timer refresh and the eating flow.
	/// </summary>
	private IEnumerator LockMealSnack (string meal_snack, string status, string typeMorS)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "lockMealSnack");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("meal_snack", meal_snack);
		webForm.AddField ("status", status);
		webForm.AddField ("meal", typeMorS);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeLockMealSnack (upload.text, status);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Stores the lock result in GameManager.lockMealSnack. Then status "0" refreshes the meal
	/// list; any other status refreshes the balance in the background, swaps the food-selected
	/// popup for the confirmation popup and plays the eating sound. Both paths then refresh user
	/// info in the background and request new hunger push times.
	/// </summary>
	private void DecodeLockMealSnack (string upload, string status)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				GameManager.instance.lockMealSnack = new GameManager.LockMealSnack (N1 ["date_time_track"].ToString (), N1 ["status"].ToString (), N1 ["level"].ToString (), N1 ["cost"].ToString (), N1 ["energy"].ToString (), N1 ["hunger"].ToString ());
				if (status.Equals ("0")) {
					// updating timer in list
					instance.CallGettingMealSnack ();
				} else {
					// updating account balance
					isBackground=true;
					instance.CallUserInfoDetail ();
					// now popup for consumption
					GameManager.instance.DeactivatePopUp(new GameObject[]{MainScriptReference.instance.eatScreenHandler.foodSelectedPopUp, MainScriptReference.instance.eatScreenHandler.blocker});

					BaseManager.instance.EatingSound ();
					GameManager.instance.ActivatePopUp(new GameObject[]{MainScriptReference.instance.eatScreenHandler.blocker, MainScriptReference.instance.eatScreenHandler.confirmationPopUp});
				}
				// These two are unguarded and run next to any guarded call started above. The
				// second one ends up rescheduling the local hunger notifications.
				CallUserInfoDetailInBackground ();			
				CallUpdateHungerPush();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	//	Supplement Service Calls
	
	public void CallGetSupplementData ()
	{
		// Guarded request for the whole supplement catalogue. The decoder only replaces
		// GameManager.allSupplementList and does not touch any screen.
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (GetSupplementData ());
		}
	}
	
	private IEnumerator GetSupplementData ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "getSupplementData");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeGetSupplementData (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	private void DecodeGetSupplementData (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				if ( GameManager.instance.allSupplementList != null)
					GameManager.instance.allSupplementList.Clear ();
				GameManager.instance.allSupplementList = new List<GameManager.SupplementEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1) {
					// Every entry needs ID, name, cost and quantity. A missing key throws partway
					// through, leaving the new list only partly filled when the network popup
					// appears.
					GameManager.instance.allSupplementList.Add (new GameManager.SupplementEntity (N2 ["ID"].ToString (), N2 ["name"].ToString (), N2 ["cost"].ToString (), N2 ["quantity"].ToString ()));
				}
			}
			N = null;
		} catch (Exception d) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}

	/// <summary>
	/// Guarded request for the player's own supplements. On success the eat screen's supplement
	/// container is rebuilt.
	/// </summary>
	public void CallGetSupplementDataByUserId ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (GetSupplementDataByUserId ());
		}
	}
	
	private IEnumerator GetSupplementDataByUserId ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "getSupplementDataByUserId");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeGetSupplementDataByUserId (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");		
		}
		upload.Dispose ();
	}

	/// <summary>
	/// The first UserSupplementEntity argument here is the entry's "difference" value.
	/// DecodeUseSupplementData passes "id" in that position instead.
	/// </summary>
	private void DecodeGetSupplementDataByUserId (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				if (GameManager.instance.userSupplementList != null)
					GameManager.instance.userSupplementList.Clear ();
				GameManager.instance.userSupplementList = new List<GameManager.UserSupplementEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					GameManager.instance.userSupplementList.Add (new GameManager.UserSupplementEntity (N2 ["difference"].ToString (), N2 ["name"].ToString (), N2 ["cost"].ToString (), N2 ["quantity"].ToString (), N2 ["shots"].ToString (), N2 ["user_id"].ToString (), N2 ["timestamp"].ToString ()));
				}	
				
				MainScriptReference.instance.eatScreenHandler.PrepareSupplementContainerUi ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}

	
	// use supplement data
	public void CallUseSupplementData (string name, int shots)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UseSupplementData (name, shots));
		}
	}
	
	/// <summary>
	/// shots is sent through the int overload of AddField, as decimal text.
	/// </summary>
	private IEnumerator UseSupplementData (string name, int shots)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "useSupplementData");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("name", name);
		webForm.AddField ("shots", shots);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUseSupplementData (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "1" and "2" both show the eat screen's repeat notice. Otherwise the player's
	/// supplement list is rebuilt, the repeater is started and a foreground user-info refresh
	/// follows. That refresh shows the dialog, because isBackground is not set here.
	/// </summary>
	private void DecodeUseSupplementData (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				MainScriptReference.instance.eatScreenHandler.ShowCanRepeatBGui24 ();
			} else if (N ["error_code"].ToString () == "2") {
				MainScriptReference.instance.eatScreenHandler.ShowCanRepeatBGui24 ();
			} else {
				if (GameManager.instance.userSupplementList != null)
					GameManager.instance.userSupplementList.Clear ();
				GameManager.instance.userSupplementList = new List<GameManager.UserSupplementEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					GameManager.instance.userSupplementList.Add (new GameManager.UserSupplementEntity (N2 ["id"].ToString (), N2 ["name"].ToString (), N2 ["cost"].ToString (), N2 ["quantity"].ToString (), N2 ["shots"].ToString (), N2 ["user_id"].ToString (), N2 ["timestamp"].ToString ()));
				}
				MainScriptReference.instance.StartRepeater ();
				CallUserInfoDetail ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	// add supplement data
	public void CallAddSupplementData (string id, string cost)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (AddSupplementData (id, cost));
		}
	}
	
	private IEnumerator AddSupplementData (string id, string cost)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "addSupplementData");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("id", id);
		webForm.AddField ("cost", cost);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeAddSupplementData (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// On success, the cast of "data" makes sure the server returned an object there. Any other
	/// shape throws into the catch, so the player sees the network message instead of "Success".
	/// </summary>
	private void DecodeAddSupplementData (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else { 
				IDictionary N1 = (IDictionary)N ["data"]; 
				ShowPopup (string.Empty, "Success", "OK");
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}

	
	//	set supplement status
	public void CallSetSupplementStatus (string name, string status)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (SetSupplementStatus (name, status));
		}
	}
	
	/// <summary>
	/// The reply body is never parsed: any completed transport sets the running supplement's status
	/// to "1", whatever status was sent. runingSupplementDetail must already exist, which happens
	/// when a user-info decode finds a supplement.
	/// </summary>
	private IEnumerator SetSupplementStatus (string name, string status)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "setSupplementStatus");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("name", name);
		webForm.AddField ("status", status);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			GameManager.instance.runingSupplementDetail.status = "1";
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Not guarded by _ishitting. The dialog is shown here and hidden by CheckSupplementStatus when
	/// the reply arrives.
	/// </summary>
	public void CallCheckSupplementStatus ()
	{
		ShowProgressBar ();
		StartCoroutine (CheckSupplementStatus ());
	}
	
	internal IEnumerator CheckSupplementStatus ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "checkSupplementStatus");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeCheckSupplementStatus (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	private void DecodeCheckSupplementStatus (string upload)
	{
		try {
			// A reply that does not parse, or lacks error_code, shows the network popup. Neither
			// recognised code leads to any action.
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "2") {
			} else if (N ["error_code"].ToString () == "1") {
			}
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	////////////////////////////////////////////////
	//				Meal/Snack						//
	////////////////////////////////////////////////
	
	
	// check meal/snack
	public void CallCheckMealSnack (string meal_snack)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (CheckMealSnack (meal_snack));
		}
	}
	
	/// <summary>
	/// Exactly "meal" sends meal = "meal1" and snack = "0". Every other string, not just "snack",
	/// sends meal = "0" and snack = "snack1".
	/// </summary>
	private IEnumerator CheckMealSnack (string meal_snack)
	{
		string meal, snack;
		if (meal_snack.Equals ("meal")) {
			meal = "meal1";
			snack = "0";
		} else {
			meal = "0";
			snack = "snack1";
		}
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "checkMealSnack");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("meal", meal);
		webForm.AddField ("snack", snack);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeCheckMealSnack (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Builds GameManager.checkMealSnack from either the meal keys or the snack keys, then opens
	/// the matching upgrade popup. error_code "1" shows the server message with a Close button.
	/// </summary>
	private void DecodeCheckMealSnack (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (string.Empty, N ["error_msg"].ToString (), "Close");
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				string hungerKey = "meal_hunger";
				string energyKey = "meal_energy";
				string unlock = "meal_unlock_cost";
				// A non-null "snack_hunger" switches all three keys to their snack forms at once.
				// Otherwise the meal forms are read, and their absence throws into the catch.
				if (N1 ["snack_hunger"] != null) {
					hungerKey = "snack_hunger";
					energyKey = "snack_energy";
					unlock = "snack_unlock_cost";
				}
				GameManager.instance.checkMealSnack = new GameManager.CheckMealSnack (N1 [hungerKey].ToString (), N1 [energyKey].ToString (), N1 ["level"].ToString (), N1 [unlock].ToString ());
				// The popup follows the key that was actually found, not the argument sent in
				// CheckMealSnack.
				if (hungerKey.Equals ("snack_hunger")) {
					MainScriptReference.instance.eatScreenHandler.PrepareUpgradePopUpBgSnackUi ();
				} else {
					MainScriptReference.instance.eatScreenHandler.PrepareUpgradePopUpBgMealUi ();
				}
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	// upgrade meal/snack
	public void CallUpgradeMealSnack (string meal_snack, string level, string cost)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UpgradeMealSnack (meal_snack, level, cost));
		}
	}
	
	private IEnumerator UpgradeMealSnack (string meal_snack, string level, string cost)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "upgradeMealSnack");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("meal_snack", meal_snack);
		webForm.AddField ("level", level);
		webForm.AddField ("cost", cost);
		WWW upload = new WWW (EAT_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUpgradeMealSnack (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// On error, the message must equal the exact server text "insuficient account balance" to open
	/// the buy-coins popup. Any other text, even differently spelled, shows a plain popup. On
	/// success the upgrade list is rebuilt and the question popup is swapped for the confirmation
	/// popup.
	/// </summary>
	private void DecodeUpgradeMealSnack (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				if (N ["error_msg"].ToString ().Equals ("insuficient account balance")) {
					GameManager.instance.ActivatePopUp(new GameObject[]{MainScriptReference.instance.eatScreenHandler.BuyCoins});
				}else{
					ShowPopup (string.Empty, N ["error_msg"].ToString (), "Close");	
				}
				
			} else {
				if (GameManager.instance.upgradeMealSnackkList != null)
					GameManager.instance.upgradeMealSnackkList.Clear ();
				// Like the other list decoders, the old list is cleared and then replaced with a
				// fresh one, so earlier references see an empty list.
				GameManager.instance.upgradeMealSnackkList = new List<GameManager.UpgradeMealSnackEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					GameManager.instance.upgradeMealSnackkList.Add (new GameManager.UpgradeMealSnackEntity (N2 ["meal_snack"].ToString (), N2 ["status"].ToString (), N2 ["date_time_track"].ToString (), N2 ["level"].ToString ()));
				}
				GameManager.instance.DeactivatePopUp(new GameObject[]{MainScriptReference.instance.eatScreenHandler.Interogate});
				GameManager.instance.ActivatePopUp(new GameObject[]{MainScriptReference.instance.eatScreenHandler.Confirm});
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	// sleep
	public void CallSleepUser ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (SleepUser ());
		}
	}
	
	/// <summary>
	/// SleepUser and WakeupUser post to the same endpoint and differ only in the action name and
	/// sleep_status, "1" or "0".
	/// </summary>
	private IEnumerator SleepUser ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "sleepUser");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("sleep_status", "1");
		WWW upload = new WWW (SLEEP_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeSleepUser (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Stores the sleep start, duration and status in GameManager.sleepUser, then starts a
	/// foreground user-info refresh. That refresh locks the sleep panel while the sleep period is
	/// still running.
	/// </summary>
	private void DecodeSleepUser (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				GameManager.instance.sleepUser = new GameManager.SleepUser (N1 ["sleep_start_timestamp"].ToString (), N1 ["sleep_duration"].ToString (), N1 ["sleep_status"].ToString ());
				instance.CallUserInfoDetail ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	// wakeup
	public void CallWakeupUser ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (WakeupUser ());
		}
	}
	
	private IEnumerator WakeupUser ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "wakeupUser");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("sleep_status", "0");
		WWW upload = new WWW (SLEEP_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeWakeupUser (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Also reached from the user-info decoders when a sleep period has run out. Here isBackground
	/// is set before the refresh, and the sleep panel is unlocked right after the refresh starts,
	/// not after it finishes. error_code "1" does nothing.
	/// </summary>
	private void DecodeWakeupUser (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				GameManager.instance.sleepUser = new GameManager.SleepUser (N1 ["sleep_start_timestamp"].ToString (), N1 ["sleep_duration"].ToString (), N1 ["sleep_status"].ToString ());
				isBackground=true;
				instance.CallUserInfoDetail ();
				MainScriptReference.instance.sleepScreenController.UnlockPanel ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	// start_work
	public void CallStartWorkUser ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (StartWorkUser ());
		}
	}
	
	private IEnumerator StartWorkUser ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "startWorkUser");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("work_status", "1");
		WWW upload = new WWW (WORK_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeStartWorkUser (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "1" always shows the fixed rest message, not the server's. On success the work
	/// start time and status are stored, and a foreground user-info refresh decides whether to lock
	/// the work panel.
	/// </summary>
	private void DecodeStartWorkUser (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (string.Empty, "You are all worked out ! Go have some rest !", "Dismiss");
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				// stores to info to the entities as well
				UserInfoDetailC.work_start_time = N1 ["work_start_time"].ToString ();
				UserInfoDetailC.work_status = N1 ["work_status"].ToString ();
				CallUserInfoDetail ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	// stop_work
	public void CallStopWorkUser ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (StopWorkUser ());
		}
	}
	
	private IEnumerator StopWorkUser ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "stopWorkUser");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("work_status", "0");
		WWW upload = new WWW (WORK_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeStopWorkUser (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Stores the work result; the earned amount goes to workedCosts, not to the account balance in
	/// costs. Then the work panel is unlocked. The decode starts no refresh itself, so the balance
	/// updates on the next user-info call.
	/// </summary>
	private void DecodeStopWorkUser (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup(N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				// stores to info to the entities as well
				UserInfoDetailC.work_level = N1 ["work_level"].ToString ();
				UserInfoDetailC.work_status = N1 ["work_status"].ToString ();
				UserInfoDetailC.workedCosts = N1 ["costs"].ToString ();
				MainScriptReference.instance.workScreenHandler.UnlockPanel ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	// user info detail
	public void CallUserInfoDetail ()
	{
		// The main guarded refresh of the player's state. Many decoders chain it, usually after
		// setting isBackground so no dialog appears.
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UserInfoDetail ());
		}
	}
	
	/// <summary>
	/// Public coroutine: starting it directly skips the _ishitting check, but it still clears the
	/// flag when the reply arrives. A transport failure also marks the connection as down.
	/// </summary>
	public IEnumerator UserInfoDetail ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userInfoDetail");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUserInfoDetail (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
			_internetStatus = false;
		}
		upload.Dispose ();
	}
	
	
	/// <summary>
	/// Copies the "data" object into UserInfoDetailC, then applies three checks: an ongoing work
	/// session locks or ends the work screen, an ongoing sleep locks the sleep screen or wakes the
	/// player, and each running supplement updates GameManager.runingSupplementDetail. The top bars
	/// are refreshed last.
	/// </summary>
	private void DecodeUserInfoDetail (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				UserInfoDetailC.user_name = N1 ["user_name"].ToString ();
				UserInfoDetailC.costs_id = N1 ["costs_id"].ToString ();
				UserInfoDetailC.energy = N1 ["energy"].ToString ();
				UserInfoDetailC.hunger = N1 ["hunger"].ToString ();
				UserInfoDetailC.strength = N1 ["strength"].ToString ();
				UserInfoDetailC.level = N1 ["level"].ToString ();
				UserInfoDetailC.costs = N1 ["costs"].ToString ();
				UserInfoDetailC.point = N1 ["point"].ToString ();
				UserInfoDetailC.createdDate = N1 ["createdDate"].ToString ();
				UserInfoDetailC.modifiedDate = N1 ["modifiedDate"].ToString ();
				UserInfoDetailC.time_stamp = N1 ["time_stamp"].ToString ();
				UserInfoDetailC.hunger_values = N1 ["hunger_values"].ToString ();
				UserInfoDetailC.max_energy = N1 ["max_energy"].ToString ();
				UserInfoDetailC.max_exp = N1 ["max_exp"].ToString ();
				// The server's "cum_exp" value is stored in min_exp.
				UserInfoDetailC.min_exp = N1 ["cum_exp"].ToString ();
				UserInfoDetailC.user_skin = N1 ["user_skin"].ToString ();
				UserInfoDetailC.user_gender = N1 ["user_gender"].ToString ();
				UserInfoDetailC.user_head = N1 ["user_head"].ToString ();
				UserInfoDetailC.work_start_time = N1 ["work_start_time"].ToString ();
				UserInfoDetailC.work_status = N1 ["work_status"].ToString ();
				UserInfoDetailC.work_level = N1 ["work_level"].ToString ();
				// StringToSeconds reads fields 2–5 of the colon-separated text as days, hours,
				// minutes and seconds, so "0:0:0:1:30:0" gives 3600 + 1800 = 5400.
				UserInfoDetailC.work_differenceInSec = StringToSeconds (N1 ["work_difference"].ToString ());
				// work_duration is multiplied by 60 and truncated, so "7.5" gives 450. float.Parse
				// uses the current culture's decimal separator.
				UserInfoDetailC.work_durationInSec = (int)(float.Parse (N1 ["work_duration"].ToString ()) * 60);
				// work info checking here
				if (UserInfoDetailC.work_status.Equals ("1")) {
					// Elapsed work time plus the duration is compared with 28800 seconds (eight
					// hours). For example, 3600 + 25200 = 28800 is not below the limit, so the
					// session is stopped.
					if (UserInfoDetailC.work_differenceInSec + UserInfoDetailC.work_durationInSec < 28800) {
						// The first time work is found running and the player is not starving, the
						// app switches once to the work screen and its bottom-bar button. Work is
						// checked before sleep, so if both are active the work screen wins the
						// one-time switch.
						if (!_isFirstRunDone && !GameManager.instance.isUserStarving) {
							_isFirstRunDone = true;
						PanelManager.instance.PanelEnabler (PanelManager.Screen.WorkScreen);
						MainScriptReference.instance.bottomBarController.ButtonEnabler (BottomBarController.buttons.WorkBtn);						
						}
						// Runs on every refresh while the session is under the limit, even after
						// the one-time switch has been used.
						MainScriptReference.instance.workScreenHandler.LockPanel ();
					} else {
						// Started directly instead of through CallStopWorkUser, so it runs without
						// checking the busy flag. It clears _ishitting and hides the dialog when
						// its reply arrives.
						StartCoroutine (StopWorkUser ());
					}
				}
				
				
				// sleep info info checking here
				UserInfoDetailC.sleep_start_timestamp = N1 ["sleep_start_timestamp"].ToString ();
				UserInfoDetailC.sleep_status = N1 ["sleep_status"].ToString ();
				UserInfoDetailC.sleep_differenceinSec = StringToSeconds (N1 ["sleep_difference"].ToString ());
				// Split before the status check but parsed only when sleeping. A duration with no
				// '.' leaves no second part, so indexing it throws into the catch.
				string[] sleepDurationArray = N1 ["sleep_duration"].ToString ().Split ('.');
				if (UserInfoDetailC.sleep_status.Equals ("1")) {
					if(!_isFirstRunDone && !GameManager.instance.isUserStarving){
						_isFirstRunDone = true;
						PanelManager.instance.PanelEnabler (PanelManager.Screen.SleepScreen);
						MainScriptReference.instance.bottomBarController.ButtonEnabler (BottomBarController.buttons.RestBtn);
						// vanish the room button
						MainScriptReference.instance.pinchZoom.zoomBtn.SetActive(false);
					}
					// The part before the dot is hours and the part after is minutes: "8.30" gives
					// 28800 + 1800 = 30600 seconds, and "8.5" gives 28800 + 300 = 29100.
					UserInfoDetailC.sleep_durationInSec = int.Parse (sleepDurationArray [0]) * 60 * 60 + int.Parse (sleepDurationArray [1]) * 60;
					
					// While elapsed sleep is below the duration the panel stays locked. Once it is
					// reached or passed, the wake-up request is sent as a background call.
					if (UserInfoDetailC.sleep_differenceinSec < UserInfoDetailC.sleep_durationInSec) {
						MainScriptReference.instance.sleepScreenController.LockPanel ();
					} else {
						isBackground=true;
						// call wakeup service
						instance.CallWakeupUser();
					}
				}
				
				// supplement
				
				if (N1 ["supplement"] != null) {
					// Each entry's "diff" is read as hours:minutes:seconds, and "hours" as the
					// total length in hours.
					IList N3 = (IList)N1 ["supplement"];
					foreach (IDictionary N2 in N3 ) {								
						string[] diff = N2 ["diff"].ToString ().Split (':');
						int hour = int.Parse (diff [0]);
						int minutes = int.Parse (diff [1]);
						int seconds = int.Parse (diff [2]);
						
						// Only the hour part is made absolute: "1:30:00" and "-1:30:00" both give
						// 5400. With "hours" = "3", percentage = 5400 × 100 / 10800 = 50.
						float ticksInSeconds = Math.Abs (hour) * 60 * 60 + minutes * 60 + seconds;
						float duration = int.Parse (N2 ["hours"].ToString ());
						// A duration of 0 divides floats by zero. This gives infinity or NaN
						// instead of throwing, and neither is <= 0, so the supplement bar is still
						// prepared.
						float percentage = ticksInSeconds * 100 / (duration * 60 * 60);
						
						// Overwritten for every entry, so after the loop the last supplement in
						// the list is the one kept.
						GameManager.instance.runingSupplementDetail = new GameManager.RuningSupplementDetail (N2 ["energy"].ToString (), N2 ["strength"].ToString (), N2 ["base_max_energy"].ToString (), N2 ["base_energy"].ToString (), N2 ["max_energy"].ToString (), N2 ["name"].ToString (), N2 ["status"].ToString (), ticksInSeconds, duration, percentage);
						if (percentage <= 0) {
						} else {
							MainScriptReference.instance.eatScreenHandler.PrepareSupplementBar ();
						}
					}
				}				
				
				// Runs for every successful decode, so the bars show the values just copied.
				MainScriptReference.instance.topPanelMover.UpdateBars ();
			}
			// Set after the error_code branch, so a reply carrying error_code "1" still marks the
			// connection as working.
			_internetStatus = true;
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
			_internetStatus = false;
		}
	}
	
	//	background service call repetator
	public void StartRepeatingUserInfoDetailInBackground ()
	{		
		// Each call starts a separate self-restarting chain. Calling it twice doubles the polling.
		StartCoroutine (RepeatingUserInfoBG ());
	}

	public void StartRepeatingCheckHungerValues ()
	{
		// The scene index is checked only when polling starts. Once running, the loop keeps going
		// after scene changes, because this object survives loads.
		if (Application.loadedLevel == 3) {
			StartCoroutine (BGCheckHungerValues ());
		}
	} 	
	
	public void CallUserInfoDetailInBackground ()
	{		
		StartCoroutine (UserInfoDetailInBackground ());
	}

	/// <summary>
	/// Waits 85 seconds before the first request, so nothing is fetched right away. Transport
	/// errors are silent and the loop continues.
	/// </summary>
	private IEnumerator RepeatingUserInfoBG ()
	{
		
		yield return new WaitForSeconds (85);
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userInfoDetail");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		if (upload.error == null) {
			DecodeUserInfoDetailInBackground (upload.text);
		} 
		upload.Dispose ();
		// Restarts by starting a new coroutine instead of looping. The chain ends only when
		// coroutines on this component are stopped or its object is destroyed.
		StartCoroutine (RepeatingUserInfoBG ());
	}
	
	/// <summary>
	/// One-shot silent refresh: no busy check, no dialog and no popup on transport failure.
	/// </summary>
	private IEnumerator UserInfoDetailInBackground ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userInfoDetail");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		if (upload.error == null) {
			DecodeUserInfoDetailInBackground (upload.text);
		} 
		upload.Dispose ();
	}
	
	
	/// <summary>
	/// Copies the same fields as DecodeUserInfoDetail. The work, sleep and supplement checks and
	/// the bar refresh run only when scene index 3 is loaded, and _internetStatus is left alone. An
	/// exception shows its raw message instead of the network text.
	/// </summary>
	private void DecodeUserInfoDetailInBackground (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				UserInfoDetailC.user_name = N1 ["user_name"].ToString ();
				UserInfoDetailC.costs_id = N1 ["costs_id"].ToString ();
				UserInfoDetailC.energy = N1 ["energy"].ToString ();
				UserInfoDetailC.hunger = N1 ["hunger"].ToString ();
				UserInfoDetailC.strength = N1 ["strength"].ToString ();
				UserInfoDetailC.level = N1 ["level"].ToString ();
				UserInfoDetailC.costs = N1 ["costs"].ToString ();
				UserInfoDetailC.point = N1 ["point"].ToString ();
				UserInfoDetailC.createdDate = N1 ["createdDate"].ToString ();
				UserInfoDetailC.modifiedDate = N1 ["modifiedDate"].ToString ();
				UserInfoDetailC.time_stamp = N1 ["time_stamp"].ToString ();
				UserInfoDetailC.hunger_values = N1 ["hunger_values"].ToString ();
				UserInfoDetailC.max_energy = N1 ["max_energy"].ToString ();
				UserInfoDetailC.max_exp = N1 ["max_exp"].ToString ();
				UserInfoDetailC.min_exp = N1 ["cum_exp"].ToString ();
				UserInfoDetailC.user_skin = N1 ["user_skin"].ToString ();
				UserInfoDetailC.user_gender = N1 ["user_gender"].ToString ();
				UserInfoDetailC.user_head = N1 ["user_head"].ToString ();
				UserInfoDetailC.work_start_time = N1 ["work_start_time"].ToString ();
				UserInfoDetailC.work_status = N1 ["work_status"].ToString ();
				UserInfoDetailC.work_level = N1 ["work_level"].ToString ();
				// actual difference in seconds since start
				UserInfoDetailC.work_differenceInSec = StringToSeconds (N1 ["work_difference"].ToString ());
				UserInfoDetailC.work_durationInSec = (int)(float.Parse (N1 ["work_duration"].ToString ()) * 60);
				
				UserInfoDetailC.sleep_start_timestamp = N1 ["sleep_start_timestamp"].ToString ();
				UserInfoDetailC.sleep_status = N1 ["sleep_status"].ToString ();
				UserInfoDetailC.sleep_differenceinSec = StringToSeconds (N1 ["sleep_difference"].ToString ());				
				
				
				// In any other scene only the data is stored. Panels, popups and bars are left for
				// a later refresh.
				if (Application.loadedLevel == 3) {
					if (UserInfoDetailC.work_status.Equals ("1")) {
						if (UserInfoDetailC.work_differenceInSec + UserInfoDetailC.work_durationInSec < 28800) {
							if (!_isFirstRunDone && !GameManager.instance.isUserStarving) {
								_isFirstRunDone = true;
							PanelManager.instance.PanelEnabler (PanelManager.Screen.WorkScreen);
							MainScriptReference.instance.bottomBarController.ButtonEnabler (BottomBarController.buttons.WorkBtn);						
							}
							MainScriptReference.instance.workScreenHandler.LockPanel ();
						} else {
							StartCoroutine (StopWorkUser ());
						}
					}
					
					// Same hours.minutes format as the foreground decoder: "8.30" gives 30600
					// seconds.
					string[] sleepDurationArray = N1 ["sleep_duration"].ToString ().Split ('.');
					if (UserInfoDetailC.sleep_status.Equals ("1")) {
						// vanish the room button
						if(!_isFirstRunDone && !GameManager.instance.isUserStarving){
							_isFirstRunDone = true;
							PanelManager.instance.PanelEnabler (PanelManager.Screen.SleepScreen);
							MainScriptReference.instance.bottomBarController.ButtonEnabler (BottomBarController.buttons.RestBtn);
							MainScriptReference.instance.pinchZoom.zoomBtn.SetActive(false);
						}
						UserInfoDetailC.sleep_durationInSec = int.Parse (sleepDurationArray [0]) * 60 * 60 + int.Parse (sleepDurationArray [1]) * 60;
						
						if (UserInfoDetailC.sleep_differenceinSec < UserInfoDetailC.sleep_durationInSec) {
							MainScriptReference.instance.sleepScreenController.LockPanel ();
						} else {
							// Makes the wake-up call's own refresh silent. CallWakeupUser is
							// guarded, so it is dropped if a guarded request is still running.
							isBackground=true;
							// call wakeup service
							instance.CallWakeupUser();
						}
					}
					
					
					
					// supplement
					
					if (N1 ["supplement"] != null) {
						IList N3 = (IList)N1 ["supplement"];
						foreach (IDictionary N2 in N3 ) {								
							string[] diff = N2 ["diff"].ToString ().Split (':');
							int hour = int.Parse (diff [0]);
							int minutes = int.Parse (diff [1]);
							int seconds = int.Parse (diff [2]);
							
							float ticksInSeconds = Math.Abs (hour) * 60 * 60 + minutes * 60 + seconds;
							float duration = int.Parse (N2 ["hours"].ToString ());
							float percentage = ticksInSeconds * 100 / (duration * 60 * 60);
							
							GameManager.instance.runingSupplementDetail = new GameManager.RuningSupplementDetail (N2 ["energy"].ToString (), N2 ["strength"].ToString (), N2 ["base_max_energy"].ToString (), N2 ["base_energy"].ToString (), N2 ["max_energy"].ToString (), N2 ["name"].ToString (), N2 ["status"].ToString (), ticksInSeconds, duration, percentage);
							// no running supplement when the percentage is 0
							if (percentage <= 0) {
							} else {
								MainScriptReference.instance.eatScreenHandler.PrepareSupplementBar ();
							}
						}
					}
					MainScriptReference.instance.topPanelMover.UpdateBars ();
				}
			}
			N = null;
		} catch(Exception e) {
			// Unlike the other decoders, the exception's own message is shown to the player.
			ShowPopup(e.Message);
		}
	}
	
	/// <summary>
	/// Guarded refresh of the muscle levels. The decoder refreshes the top bars and NormalMapper's
	/// dictionary.
	/// </summary>
	public void CallUserMuscleDetail ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UserMuscleDetail ());
		}
	}
	
	private IEnumerator UserMuscleDetail ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userMuscleDetail");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUserMuscleDetail (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");

		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Every muscle level of 0 or below is stored as 1, so levels read from UserInfoDetailC start
	/// at 1 after this decode. For example "0" and "-2" both become 1, and "5" stays 5.
	/// </summary>
	private void DecodeUserMuscleDetail (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				
				UserInfoDetailC.experience = N1 ["experience"].ToString ();
				UserInfoDetailC.muscle_level_calves = int.Parse (N1 ["muscle_level_calves"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_calves"].ToString ());
				UserInfoDetailC.muscle_level_pecs = int.Parse (N1 ["muscle_level_pecs"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_pecs"].ToString ());
				UserInfoDetailC.muscle_level_biceps = int.Parse (N1 ["muscle_level_biceps"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_biceps"].ToString ());
				UserInfoDetailC.muscle_level_quads = int.Parse (N1 ["muscle_level_quads"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_quads"].ToString ());
				UserInfoDetailC.muscle_level_hamstrings = int.Parse (N1 ["muscle_level_hamstrings"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_hamstrings"].ToString ());
				UserInfoDetailC.muscle_level_shoulders = int.Parse (N1 ["muscle_level_shoulders"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_shoulders"].ToString ());
				UserInfoDetailC.muscle_level_forearms = int.Parse (N1 ["muscle_level_forearms"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_forearms"].ToString ());
				UserInfoDetailC.muscle_level_triceps = int.Parse (N1 ["muscle_level_triceps"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_triceps"].ToString ());
				UserInfoDetailC.muscle_level_glutes = int.Parse (N1 ["muscle_level_glutes"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_glutes"].ToString ());
				UserInfoDetailC.muscle_level_abs = int.Parse (N1 ["muscle_level_abs"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_abs"].ToString ());
				UserInfoDetailC.muscle_level_upperback = int.Parse (N1 ["muscle_level_upperback"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_upperback"].ToString ());
				UserInfoDetailC.muscle_level_lowerback = int.Parse (N1 ["muscle_level_lowerback"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_lowerback"].ToString ());
				
				MainScriptReference.instance.topPanelMover.UpdateBars ();
				// Runs after all levels are stored, so the dictionary update sees the full new
				// set.
				NormalMapper.instance.UpdateDictionary();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");				
		}
	}
	
	
	public void CallUserMuscleDetailInBackground ()
	{		
		StartCoroutine (UserMuscleDetailInBackground ());
	}
	
	internal IEnumerator UserMuscleDetailInBackground ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userMuscleDetail");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		if (upload.error == null) {
			DecodeUserMuscleDetailInBackground (upload.text);
		}  
		upload.Dispose ();
	}
	
	/// <summary>
	/// Same clamping as DecodeUserMuscleDetail, but error_code "1" and exceptions are ignored
	/// without any popup.
	/// </summary>
	private void DecodeUserMuscleDetailInBackground (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				UserInfoDetailC.experience = N1 ["experience"].ToString ();
				UserInfoDetailC.muscle_level_calves = int.Parse (N1 ["muscle_level_calves"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_calves"].ToString ());
				UserInfoDetailC.muscle_level_pecs = int.Parse (N1 ["muscle_level_pecs"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_pecs"].ToString ());
				UserInfoDetailC.muscle_level_biceps = int.Parse (N1 ["muscle_level_biceps"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_biceps"].ToString ());
				UserInfoDetailC.muscle_level_quads = int.Parse (N1 ["muscle_level_quads"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_quads"].ToString ());
				UserInfoDetailC.muscle_level_hamstrings = int.Parse (N1 ["muscle_level_hamstrings"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_hamstrings"].ToString ());
				UserInfoDetailC.muscle_level_shoulders = int.Parse (N1 ["muscle_level_shoulders"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_shoulders"].ToString ());
				UserInfoDetailC.muscle_level_forearms = int.Parse (N1 ["muscle_level_forearms"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_forearms"].ToString ());
				UserInfoDetailC.muscle_level_triceps = int.Parse (N1 ["muscle_level_triceps"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_triceps"].ToString ());
				UserInfoDetailC.muscle_level_glutes = int.Parse (N1 ["muscle_level_glutes"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_glutes"].ToString ());
				UserInfoDetailC.muscle_level_abs = int.Parse (N1 ["muscle_level_abs"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_abs"].ToString ());
				UserInfoDetailC.muscle_level_upperback = int.Parse (N1 ["muscle_level_upperback"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_upperback"].ToString ());
				UserInfoDetailC.muscle_level_lowerback = int.Parse (N1 ["muscle_level_lowerback"].ToString ()) <= 0 ? 1 : int.Parse (N1 ["muscle_level_lowerback"].ToString ());
				MainScriptReference.instance.topPanelMover.UpdateBars ();
				NormalMapper.instance.UpdateDictionary();
			}
			N = null;
		} catch (Exception e) {
			
		}
	}	
	
	
	
	
	
	// ______________________________________________________________________________/
	// training screen servies calls
	
	public void CallGetMuscleNamel ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (GetMuscleName ());
		}
	}
	
	private IEnumerator GetMuscleName ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "getMuscleName");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (TRAIN_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeGetMuscleName (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Replaces GameManager.getMuscleNameEntityList with the muscle id/name pairs from "data". No
	/// screen is refreshed here.
	/// </summary>
	private void DecodeGetMuscleName (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());

			} else {
				if (GameManager.instance.getMuscleNameEntityList != null)
					GameManager.instance.getMuscleNameEntityList.Clear ();
				GameManager.instance.getMuscleNameEntityList = new List<GameManager.GetMuscleNameEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					GameManager.instance.getMuscleNameEntityList.Add (new GameManager.GetMuscleNameEntity (N2 ["muscle_id"].ToString (), N2 ["muscle_name"].ToString ()));
				}
			}
			N = null;
		} catch (Exception d) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	/// <summary>
	/// Captured by CallGetExerciseName and reused by CheckUserPotential and AddUserZymInfo. Those
	/// two send whatever muscle was last picked, so they must follow a CallGetExerciseName for the
	/// same muscle.
	/// </summary>
	private int selectedMuscleLevel;
	private string selectedMuscleName;
	
	/// <summary>
	/// Matches the muscle name exactly and case-sensitively against twelve names. Any other name
	/// returns 0.
	/// </summary>
	private int getMuscleLevel (string muscle_name)
	{
		int muscleLevel = 0;
		switch (muscle_name) {
		case "Abs":
			muscleLevel = UserInfoDetailC.muscle_level_abs;
			break;
		case "Biceps":
			muscleLevel = UserInfoDetailC.muscle_level_biceps;
			break;
		case "Forearms":
			muscleLevel = UserInfoDetailC.muscle_level_forearms;
			break;
		case "Pecs":
			muscleLevel = UserInfoDetailC.muscle_level_pecs;
			break;
		case "Quads":
			muscleLevel = UserInfoDetailC.muscle_level_quads;
			break;
		case "Shoulders":
			muscleLevel = UserInfoDetailC.muscle_level_shoulders;
			break;
		case "Calves":
			muscleLevel = UserInfoDetailC.muscle_level_calves;
			break;
		case "Glutes":
			muscleLevel = UserInfoDetailC.muscle_level_glutes;
			break;
		case "Hamstrings":
			muscleLevel = UserInfoDetailC.muscle_level_hamstrings;
			break;
		case "Lowerback":
			muscleLevel = UserInfoDetailC.muscle_level_lowerback;
			break;
		case "Triceps":
			muscleLevel = UserInfoDetailC.muscle_level_triceps;
			break;
		case "Upperback":
			muscleLevel = UserInfoDetailC.muscle_level_upperback;
			break;
		}
		return muscleLevel;
	}
	
	
	public void CallGetExerciseName (string muscle_name)
	{
		if (!_ishitting) {
			_ishitting = true;
			// The level is taken from UserInfoDetailC before the request, so it reflects the last
			// muscle-detail or exercise decode.
			this.selectedMuscleLevel = getMuscleLevel (muscle_name);
			this.selectedMuscleName = muscle_name;
			ShowProgressBar ();
			StartCoroutine (GetExerciseName (muscle_name));
		}
	}
	
	private IEnumerator GetExerciseName (string muscle_name)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "getExerciseName");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("name",muscle_name);
		webForm.AddField ("muscle_level", this.selectedMuscleLevel);
		WWW upload = new WWW (TRAIN_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeGetExerciseName (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "1" always re-enables the train buttons and shows the fixed energy message,
	/// whatever the server's error text. On success the grid is rebuilt from "data", with some
	/// exercise ids left out for muscles below level 7.
	/// </summary>
	private void DecodeGetExerciseName (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				MainScriptReference.instance.trainScreenHandler.ButtonEnabler ();
				ShowPopup("Not Enough Energy!","Eat or rest to increase your energy.","OK");
			} else {
				// Clears the last muscle's items first: clearing a filled grid also empties this list.
				MainScriptReference.instance.trainScreenHandler.DestroyItems ();
				if (GameManager.instance.getExerciseNameEntityList != null)
					GameManager.instance.getExerciseNameEntityList.Clear ();
				GameManager.instance.getExerciseNameEntityList = new List<GameManager.GetExerciseNameEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					GameManager.instance.getExerciseNameEntityList.Add (new GameManager.GetExerciseNameEntity (N2 ["exe_name"].ToString (), N2 ["exe_id"].ToString (), N2 ["type"].ToString ()));
				}
				
				// For a muscle level below 7, each of the three loops drops list entries whose
				// exe_id is "2", "6" or "12" before any grid items are made.
				if (this.selectedMuscleLevel < 7) {
					for (int j = 0; j < GameManager.instance.getExerciseNameEntityList.Count; j++) {
						if (GameManager.instance.getExerciseNameEntityList [j].exe_id == "2") {
							GameManager.instance.getExerciseNameEntityList.RemoveAt (j);
						}
					}
					for (int j = 0; j < GameManager.instance.getExerciseNameEntityList.Count; j++) {
						if (GameManager.instance.getExerciseNameEntityList [j].exe_id == "6") {
							GameManager.instance.getExerciseNameEntityList.RemoveAt (j);
						}
					}
					for (int j = 0; j < GameManager.instance.getExerciseNameEntityList.Count; j++) {
						if (GameManager.instance.getExerciseNameEntityList [j].exe_id == "12") {
							GameManager.instance.getExerciseNameEntityList.RemoveAt (j);
						}
					}
					// If filtering left nothing, the swipe container is shown again, the buttons
					// are re-enabled and the method returns without creating items.
					if (GameManager.instance.getExerciseNameEntityList.Count == 0) {
						ShowPopup ("You cannot do this yet, keep training!");
						MainScriptReference.instance.trainScreenHandler.swipeContainer.SetActive(true);
						MainScriptReference.instance.trainScreenHandler.ButtonEnabler ();
						return;
					}
				}
				// Items are created only for a non-empty list. The buttons are re-enabled either
				// way.
				if (GameManager.instance.getExerciseNameEntityList.Count != 0) {
					MainScriptReference.instance.trainScreenHandler.CreateItems ();
				} 
				MainScriptReference.instance.trainScreenHandler.ButtonEnabler ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	//	
	public void CallCheckUserPotential (string exe_id, string typeWorNWorC)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (CheckUserPotential (exe_id, typeWorNWorC));
		}
	}
	
	private IEnumerator CheckUserPotential (string exe_id, string typeWorNWorC)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "checkUserPotential");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("exe_id", exe_id);
		webForm.AddField ("type", typeWorNWorC);
		webForm.AddField ("muscle_level", this.selectedMuscleLevel);
		webForm.AddField ("muscle_name", this.selectedMuscleName);
		WWW upload = new WWW (TRAIN_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeCheckUserPotential (upload.text, typeWorNWorC);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Builds GameManager.checkUserPotential from "data" and opens the scroll that matches the
	/// exercise type. The weight is optional. An over-large repetition count is capped.
	/// </summary>
	private void DecodeCheckUserPotential (string upload, string typeWorNWorC)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				string weightValue = string.Empty;
				// "weight" is looked for by scanning the keys. When it is absent the weight stays
				// an empty string and no exception is thrown.
				foreach (object key in N1.Keys) {
					if (key.Equals ("weight"))
						weightValue = N1 ["weight"].ToString ();
				}				
				GameManager.instance.checkUserPotential = new GameManager.CheckUserPotential (N1 ["id"].ToString (), N1 ["exe_id"].ToString (), N1 ["repetition"].ToString (), weightValue);

				// Repetitions are capped at 20: "35" becomes "20" and "12" stays "12". A
				// non-numeric value throws into the catch.
				if (int.Parse (GameManager.instance.checkUserPotential.repetition) > 20) {
					// cliping max values to 20
					GameManager.instance.checkUserPotential.repetition = "20";
				}
				// Only "N" and "W" open a scroll. Any other type stores the potential data but
				// changes no screen.
				if (typeWorNWorC == "N") {
					MainScriptReference.instance.trainScreenHandler.ShowNonWeightedScroll ();
				} else if (typeWorNWorC == "W") {
					// update weights container here 
					MainScriptReference.instance.trainScreenHandler.ScrollWeightsToBeDisplayed ();
				}
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	// add user_zym_info service 
	
	public void CallAddUserZymInfo (string id, string exe_id, string typeWorNWorC, string repetition, string weight)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (AddUserZymInfo (id, exe_id, typeWorNWorC, repetition, weight));
		}
	}
	
	private IEnumerator AddUserZymInfo (string id, string exe_id, string typeWorNWorC, string repetition, string weight)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "addUserZymInfo");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("exe_id", exe_id);
		webForm.AddField ("type", typeWorNWorC);
		webForm.AddField ("repetition", repetition);
		webForm.AddField ("weight", weight);
		webForm.AddField ("muscle_level", this.selectedMuscleLevel);
		webForm.AddField ("id", id);
		WWW upload = new WWW (TRAIN_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeAddUserZymInfo (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Stores the experience values and all twelve muscle levels as sent, without the 0-to-1 clamp
	/// used by the muscle-detail decoders. Then it chains a silent user-info refresh.
	/// </summary>
	private void DecodeAddUserZymInfo (string upload)
	{
		try {
			
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				UserInfoDetailC.experience = N1 ["experience"].ToString ();
				UserInfoDetailC.addedExperience = N1 ["addedExperience"].ToString ();
				UserInfoDetailC.muscle_level_calves = int.Parse (N1 ["muscle_level_calves"].ToString ());
				UserInfoDetailC.muscle_level_pecs = int.Parse (N1 ["muscle_level_pecs"].ToString ());
				UserInfoDetailC.muscle_level_biceps = int.Parse (N1 ["muscle_level_biceps"].ToString ());
				UserInfoDetailC.muscle_level_quads = int.Parse (N1 ["muscle_level_quads"].ToString ());
				UserInfoDetailC.muscle_level_hamstrings = int.Parse (N1 ["muscle_level_hamstrings"].ToString ());
				UserInfoDetailC.muscle_level_shoulders = int.Parse (N1 ["muscle_level_shoulders"].ToString ());
				UserInfoDetailC.muscle_level_forearms = int.Parse (N1 ["muscle_level_forearms"].ToString ());
				UserInfoDetailC.muscle_level_triceps = int.Parse (N1 ["muscle_level_triceps"].ToString ());
				UserInfoDetailC.muscle_level_glutes = int.Parse (N1 ["muscle_level_glutes"].ToString ());
				UserInfoDetailC.muscle_level_abs = int.Parse (N1 ["muscle_level_abs"].ToString ());
				UserInfoDetailC.muscle_level_upperback = int.Parse (N1 ["muscle_level_upperback"].ToString ());
				UserInfoDetailC.muscle_level_lowerback = int.Parse (N1 ["muscle_level_lowerback"].ToString ());
				// calling the userInfoDetil here
				isBackground = true;
				CallUserInfoDetail ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	//	
	public void CallGetCardioExe ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			// Input is blocked here as well as by ShowProgressBar. It is unblocked in GetCardioExe
			// as soon as the reply arrives, before decoding.
			GameManager.instance.BlockInputALL (true);
			StartCoroutine (GetCardioExe ());
		}
	}
	
	private IEnumerator GetCardioExe ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "getCardioExe");
		// The cardio list request sends only the fixed type "C" and no user id.
		webForm.AddField ("type", "C");
		WWW upload = new WWW (TRAIN_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		GameManager.instance.BlockInputALL (false);

		if (upload.error == null) {
			DecodeGetCardioExe (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Replaces GameManager.getCardioEExerciseNameEntityList from "data". No screen is refreshed
	/// here.
	/// </summary>
	private void DecodeGetCardioExe (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				if (GameManager.instance.getCardioEExerciseNameEntityList != null)
					GameManager.instance.getCardioEExerciseNameEntityList.Clear ();
				GameManager.instance.getCardioEExerciseNameEntityList = new List<GameManager.GetExerciseNameEntity> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					GameManager.instance.getCardioEExerciseNameEntityList.Add (new GameManager.GetExerciseNameEntity (N2 ["exe_name"].ToString (), N2 ["exe_id"].ToString (), N2 ["type"].ToString ()));
				}

			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	// Shop Screen Service Calls
	public void CallUserGetCoin (string costs)
	{
		// Not guarded by _ishitting, so a coin credit is sent even while another request is
		// waiting.
		ShowProgressBar ();
		StartCoroutine (UserGetCoin (costs));
	}
	
	private IEnumerator UserGetCoin (string costs)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userGetCoin");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("costs", costs);
		WWW upload = new WWW (SHOP_POST_URL, webForm);
		yield return upload;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUserGetCoin (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}

	/// <summary>
	/// On success only the balance in costs is updated. The bars are refreshed and the in-app
	/// purchase blocker is removed.
	/// </summary>
	private void DecodeUserGetCoin (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				UserInfoDetailC.costs = N1 ["costs"].ToString ();
				MainScriptReference.instance.topPanelMover.UpdateBars ();
				// making the popup to hide its is in Inapp coin purchase
				InAppCoinPurchaseScript.instance.DeactiveInAppBlocker ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	// user get acces

	public void CallUserGetAcces ()
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UserGetAcces ());
		}
	}
	
	/// <summary>
	/// Internal coroutine: another class starting it directly skips the busy check, but the flag is
	/// still cleared when the reply arrives.
	/// </summary>
	internal IEnumerator UserGetAcces ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userGetAcces");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (SHOP_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUserGetAcces (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Rebuilds the owned-accessories list from name/level pairs. error_code "1" is silent, while a
	/// bad reply shows the network popup.
	/// </summary>
	private void DecodeUserGetAcces (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
			} else {
				if (GameManager.instance.getAccessoriesList != null)
					GameManager.instance.getAccessoriesList.Clear ();
				GameManager.instance.getAccessoriesList = new List<GameManager.GetAccessories> ();
				IList N1 = (IList)N ["data"];
				foreach (IDictionary N2 in N1 ) {
					GameManager.instance.getAccessoriesList.Add (new GameManager.GetAccessories (N2 ["name"].ToString (), N2 ["level"].ToString ()));
				}
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	/// <summary>
	/// Shared by the email and Facebook sign-up decoders. It clears the new-Facebook-user state and
	/// starts a background user-info fetch for the new account.
	/// </summary>
	private void OnUserSignUpComplete ()
	{
		isNewFbUser=false;
		isFbUserEmail = true;
		CallUserInfoDetailInBackground ();
	}
	
	// UserGetAccesCost
	
	public void CallUserGetAccesCost (string name)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UserGetAccesCost (name));
		}
	}
	
	private IEnumerator UserGetAccesCost (string name)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userGetAccesCost");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("name", name);
		WWW upload = new WWW (SHOP_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUserGetAccesCost (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Stores the accessory's name, level, energy_max and cost in GameManager.userGetAccesCost,
	/// then fills the shop's item popup from it.
	/// </summary>
	private void DecodeUserGetAccesCost (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				GameManager.instance.userGetAccesCost = new GameManager.UserGetAccesCost (N1 ["name"].ToString (), N1 ["level"].ToString (), N1 ["energy_max"].ToString (), N1 ["cost"].ToString ());
				MainScriptReference.instance.shopScreenController.SetAccItemPopUpPanelValue ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	// UserAddAcces 
	public void CallUserAddAcces (string name, string level, string energy_max, string cost)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (UserAddAcces (name, level, energy_max, cost));
		}
	}
	
	private IEnumerator UserAddAcces (string name, string level, string energy_max, string cost)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userAddAcces");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("name", name);
		webForm.AddField ("level", level);
		webForm.AddField ("energy_max", energy_max);
		webForm.AddField ("cost", cost);
		WWW upload = new WWW (SHOP_POST_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUserAddAcces (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "1" always shows the fixed balance message. On success the new balance and max
	/// energy are stored, the accessory screens are hidden, the bars are refreshed and the clothes
	/// are added.
	/// </summary>
	private void DecodeUserAddAcces (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup ("Insufficient Account Balance");
			} else {
				IDictionary N1 = (IDictionary)N ["data"];
				UserInfoDetailC.costs = N1 ["costs"].ToString ();
				UserInfoDetailC.max_energy = N1 ["max_energy"].ToString ();
				MainScriptReference.instance.shopScreenController.HideAllAccUi ();
				MainScriptReference.instance.topPanelMover.UpdateBars ();
				MainScriptReference.instance.shopScreenController.AddUserClothes ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	
	////////////////////////////////////////////////////////////////
	///////////////////////CONTACT US WS Call///////////////////////
	////////////////////////////////////////////////////////////////
	
	public void CallSendContact (string category, string desc)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (SendContact (category, desc));
		}
	}
	
	/// <summary>
	/// The contact request carries no user id, only the category and description.
	/// </summary>
	private IEnumerator SendContact (string category, string desc)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "sendContact");
		webForm.AddField ("category", category);
		webForm.AddField ("description", desc);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeSendContact (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	private void DecodeSendContact (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				MainScriptReference.instance.settingScreenHandler.ShowContactScreenConfirmationPopup ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	
	/////////////////////////////////////////////////////////////////
	///////////////////CheckHungerValue WS Call//////////////////////
	/////////////////////////////////////////////////////////////////
	public IEnumerator BGCheckHungerValues ()
	{
		// A polling loop: it sends the request, decodes the reply, waits 100 seconds after the
		// reply and starts itself again. Transport errors are silent.
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "checkHungerValue");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		if (upload.error == null) {
			DecodeCheckHungerValues (upload.text);
		} 
		upload.Dispose ();
		yield return new WaitForSeconds (100);
		StartCoroutine (BGCheckHungerValues ());
	}
	
	
	/// <summary>
	/// Maps the server state to restore costs and GameManager.restoreStatus: 1 for code "0", 2 for
	/// code "1". Code "3" shows the revive prompt. Code "4" with the exact "no data found " message
	/// reads the 48Hour and 24Hour flags, or clears the starving state when neither is set. Any
	/// other code, or an exception, changes nothing.
	/// </summary>
	private void DecodeCheckHungerValues (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "0") {// 24 hour
				GameManager.instance.costToRestore = int.Parse (N ["cost_to_restore"].ToString ());
				GameManager.instance.costToRevive = int.Parse (N ["cost_to_revive"].ToString ());
				GameManager.instance.restoreStatus = 1;
				// The restore prompt appears only while its handler flag is set and the train
				// screen is in its selection state. Otherwise only the costs and status are
				// updated, and the next poll tries again.
				if (MainScriptReference.instance.restoreReviveHandler.isRestore1Active && GameManager.instance.trainState == GameManager.TrainState.selection
					) {
					showRestorePopup ();
				}
			} else if (N ["error_code"].ToString () == "1") {// 48 hour
				GameManager.instance.costToRestore = int.Parse (N ["cost_to_restore"].ToString ());
				GameManager.instance.costToRevive = int.Parse (N ["cost_to_revive"].ToString ());
				GameManager.instance.restoreStatus = 2;
				if (MainScriptReference.instance.restoreReviveHandler.isRestore2Active && GameManager.instance.trainState == GameManager.TrainState.selection
				) {
					showRestorePopup ();
				}
			} else if (N ["error_code"].ToString () == "3") { // revive
				// The revive case needs only the selection state, not a handler flag, and does not
				// change restoreStatus here; showRevivePopup sets it.
				GameManager.instance.costToRestore = int.Parse (N ["cost_to_restore"].ToString ());
				GameManager.instance.costToRevive = int.Parse (N ["cost_to_revive"].ToString ());
				if (GameManager.instance.trainState == GameManager.TrainState.selection
				) {
					showRevivePopup ();
				}
			} else if (N ["error_code"].ToString () == "4") {
				// The message must match exactly, including the trailing space, for the 48-hour
				// and 24-hour flags to be read.
				if (N ["error_msg"].ToString () == "no data found ") {
					GameManager.instance.costToRestore = int.Parse (N ["cost_to_restore"].ToString ());
					GameManager.instance.costToRevive = int.Parse (N ["cost_to_revive"].ToString ());
					// 48Hour is checked first, so when both flags are "1" the status becomes 2.
					if (N ["48Hour"].ToString () == "1") {// 48 hour
						GameManager.instance.restoreStatus = 2;
						if (MainScriptReference.instance.restoreReviveHandler.isRestore2Active && GameManager.instance.trainState == GameManager.TrainState.selection) {
							showRestorePopup ();
						}
					} else if (N ["24Hour"].ToString () == "1") {// 24 hour
						GameManager.instance.restoreStatus = 1;
						if (MainScriptReference.instance.restoreReviveHandler.isRestore1Active && GameManager.instance.trainState == GameManager.TrainState.selection) {
							showRestorePopup ();
						}
					} else {
						// set restore revive buttons off
						MainScriptReference.instance.restoreReviveHandler.restoreStatus=false;
						// With neither flag set, the restore/revive buttons are turned off and the
						// player stops counting as starving.
						GameManager.instance.isUserStarving=false;
					}
				}
				
			}

			N = null;

		} catch (Exception e) {
		}		
	}
	
	
	/// <summary>
	/// Marks the player as starving with hungerStatus 1, turns the handler's restore state on,
	/// switches to the eat screen and shows the restore prompt. While the flag stays set, the
	/// user-info decoders skip their one-time screen switch.
	/// </summary>
	private void showRestorePopup ()
	{
		GameManager.instance.isUserStarving=true;
		GameManager.instance.hungerStatus = 1;
		MainScriptReference.instance.restoreReviveHandler.restoreStatus = true;
		MainScriptReference.instance.bottomBarController.EatScreen ();
		MainScriptReference.instance.restoreReviveHandler.ShowRestoreNotificationPopup ();
	}
	
	/// <summary>
	/// Like showRestorePopup, but with hungerStatus 2. It sets GameManager.restoreStatus to 1 and
	/// leaves the handler's restoreStatus unchanged.
	/// </summary>
	private void showRevivePopup ()
	{
		GameManager.instance.isUserStarving=true;
		GameManager.instance.hungerStatus = 2;
		GameManager.instance.restoreStatus = 1;
		MainScriptReference.instance.bottomBarController.EatScreen ();
		MainScriptReference.instance.restoreReviveHandler.ShowReviveNotificationPopup ();
	}


	
	/////////////////////////////////////////////////////////////////
	///////////////////RestoreRevive WS Call//////////////////////
	/////////////////////////////////////////////////////////////////
	
	
	public void CallRestoreRevive (string type, string restoreStatus)
	{
		// Not guarded by _ishitting. The dialog is hidden in RestoreRevive before decoding.
		ShowProgressBar ();
		StartCoroutine (RestoreRevive (type, restoreStatus));
	}
	
	private IEnumerator RestoreRevive (string type, string restoreStatus)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "restoreRevive");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("type", type);
		webForm.AddField ("restoreStatus", restoreStatus);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeRestoreRevive (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "0" clears the handler's restore state, shows the success popup for the returned
	/// type, refreshes user info in the background and requests new hunger push times. Code "2"
	/// asks the player to buy more coins. Code "1" and any other code show the server message.
	/// </summary>
	private void DecodeRestoreRevive (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else if (N ["error_code"].ToString () == "0") {
				MainScriptReference.instance.restoreReviveHandler.restoreStatus=false;
				// Type "1" gets the restore popup. Any other type gets the revive popup.
				if (N ["type"].ToString () == "1") {
					MainScriptReference.instance.restoreReviveHandler.ShowRestoreSuccessPopup ();
					CallUserInfoDetailInBackground ();
					CallUpdateHungerPush();
				} else {
					MainScriptReference.instance.restoreReviveHandler.ShowReviveSuccessPopup ();
					CallUserInfoDetailInBackground ();
					CallUpdateHungerPush();
				}
			} else if (N ["error_code"].ToString () == "2") {
				if (N ["type"].ToString () == "1") {
					MainScriptReference.instance.restoreReviveHandler.ShowRestoreBuyMoreCoinsPoupup ();
				} else {
					MainScriptReference.instance.restoreReviveHandler.ShowReviveBuyMoreCoinsPoupup ();
				}
			} else {
				ShowPopup (N ["error_msg"].ToString ());
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	/////////////////////////////////////////////////////////////////
	///////////////////Change Password WS Call//////////////////////
	/////////////////////////////////////////////////////////////////
	
	public void CallChangePassword (string oldPassword, string newPassword)
	{
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (ChangePassword (oldPassword, newPassword));
		}
	}
	
	private IEnumerator ChangePassword (string oldPassword, string newPassword)
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "changePassword");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddField ("oldpassword", oldPassword);
		webForm.AddField ("newpassword", newPassword);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		_ishitting = false;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeChangePassword (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "1" and "2" both report failure to the settings screen. Any other code reports
	/// success.
	/// </summary>
	private void DecodeChangePassword (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				MainScriptReference.instance.settingScreenHandler.ShowPasswordPopup (false);
			} else if (N ["error_code"].ToString () == "2") {
				MainScriptReference.instance.settingScreenHandler.ShowPasswordPopup (false);
			} else {
				MainScriptReference.instance.settingScreenHandler.ShowPasswordPopup (true);
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	/////////////////////////////////////////////////////////////////
	///////////////////Update Character Skin WS Call//////////////////////
	/////////////////////////////////////////////////////////////////
	
	public IEnumerator UpdateCharacterSkin (byte[] bytes)
	{
		// Public coroutine that callers must start themselves. It uploads the bytes as a multipart
		// file field named "userPic" with the file name "CharacterSkin.jpg", without checking the
		// busy flag.
		ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userAddImage");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		webForm.AddBinaryData ("userPic", bytes, "CharacterSkin.jpg");
		WWW upload = new WWW (SHOP_POST_URL, webForm);
		yield return upload;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeUpdateCharacterSkinValues (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "0" deletes the local skin file through CharacterManager. Code "1" does nothing.
	/// </summary>
	private void DecodeUpdateCharacterSkinValues (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "0") {
				IDictionary N1 = (IDictionary)N ["data"];
				CharacterManager.instance.DeleteFile ();
			} else if (N ["error_code"].ToString () == "1") {
				
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	/////////////////////////////////////////////////////////////////
	///////////////////Get Character Skin WS Call//////////////////////
	/////////////////////////////////////////////////////////////////
	public IEnumerator GetCharacterSkin ()
	{
		// Public coroutine that callers must start themselves. It asks for the stored skin and, on
		// success, downloads the image it points to.
		ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userGetImage");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		
		WWW upload = new WWW (SHOP_POST_URL, webForm);
		yield return upload;
		HideProgressBar ();
		if (upload.error == null) {
			DecodeGetCharacterSkinValues (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// Stores the returned picture location and starts LoadSkin. The decoder returns before the
	/// download has finished.
	/// </summary>
	private void DecodeGetCharacterSkinValues (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "0") {
				IDictionary N1 = (IDictionary)N ["data"];
				skinImageUrl=	N1 ["pic_name"].ToString ();
				StartCoroutine (LoadSkin ());
			} else if (N ["error_code"].ToString () == "1") {
			}
			N = null;
		} catch (Exception d) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}

	/// <summary>
	/// Downloads the image at skinImageUrl. The bytes are handed to CombineTexture's SaveJPG, and
	/// that coroutine is awaited, so the request is disposed only after saving ends. A failed
	/// download saves nothing and shows nothing.
	/// </summary>
	private IEnumerator LoadSkin() {
		WWW www = new WWW(skinImageUrl);
		yield return www;
		if (www.error == null)
			yield return StartCoroutine(CombineTexture.Instance.SaveJPG(www.bytes));
		www.Dispose();
	}
	
	
	/////////////////////////////////////////////////////////////////
	///////////////////Reset User WS Call//////////////////////
	/////////////////////////////////////////////////////////////////
	
	public void ResetUser ()
	{
		// Guarded. ResetUserData hides the dialog and clears the flag before decoding, so the
		// refresh that ResetFunctionality chains can start.
		if (!_ishitting) {
			_ishitting = true;
			ShowProgressBar ();
			StartCoroutine (ResetUserData ());
		}
	}
	
	private IEnumerator ResetUserData ()
	{
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "zymmeReset");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW (USER_URL, webForm);
		yield return upload;
		HideProgressBar ();
		_ishitting = false;
		if (upload.error == null) {
			DecodeResetUserData (upload.text);
		} else {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose ();
	}
	
	/// <summary>
	/// error_code "1" shows the server message. Anything else shows the reset notice and restores
	/// local state through ResetFunctionality.
	/// </summary>
	private void DecodeResetUserData (string upload)
	{
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode (upload);
			if (N ["error_code"].ToString () == "1") {
				ShowPopup (N ["error_msg"].ToString ());
			} else {
				
				ShowPopup (string.Empty, "Character has been Reset !", "DONE");
				ResetFunctionality ();
			}
			N = null;
		} catch (Exception e) {
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	/// <summary>
	/// Resets the character texture, unlocks the sleep and work panels, clears the starving flag,
	/// re-arms the one-time screen switch by clearing _isFirstRunDone, hides the supplement bar,
	/// and finally asks the server for fresh user info with the dialog shown.
	/// </summary>
	private void ResetFunctionality ()
	{
		CombineTexture.Instance.Reset();
		// unlock every thing
		MainScriptReference.instance.sleepScreenController.UnlockPanel();
		MainScriptReference.instance.workScreenHandler.UnlockPanel ();
		GameManager.instance.isUserStarving=false;
		_isFirstRunDone = false;
		MainScriptReference.instance.eatScreenHandler.HideSupplementBar();
		// refresh the user info detail
		CallUserInfoDetail();
	}
	// facebook webservice 
	public void FBLogin() {
		// Unguarded, like Login, and uses the login screen's progress bar. The Facebook SDK must
		// already hold a user id and access token.
		LoginScriptReference.instance.ShowProgressBar();
		StartCoroutine(FBUserLogin());
	}
	
	private IEnumerator FBUserLogin() {
		
		WWWForm webForm = new WWWForm();
		webForm.AddField("action", "zymmefacebooklogin");
		webForm.AddField("facebookUserId", FB.UserId);
		webForm.AddField("accessToken", FB.AccessToken);
		WWW upload = new WWW(USER_URL, webForm);
		yield return upload;
		LoginScriptReference.instance.HideProgressBar();
		if(upload.error == null) {
			DecodeFBLogin(upload.text);
		} else {
			ShowPopup(string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose();
	}
	
	/// <summary>
	/// error_code "1" shows the server message and counts as a failed attempt. "2" means the server
	/// created or found an account still missing details: the id is stored and the player goes to
	/// account creation. Any other code signs the user in with the returned profile.
	/// </summary>
	private void DecodeFBLogin(string upload) {
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode(upload);
			if(N["error_code"].ToString() == "1") {
				ShowPopup(N["error_msg"].ToString());
				LoginScriptReference.instance.loginHnadler.AfterFailedAttempt();
			} else if(N["error_code"].ToString() == "2") {
				// need to ask for password and name 
				if (N ["email"].ToString () == string.Empty) {
					// An empty email from the server sets the flag to true. A known email sets it
					// to false.
					isFbUserEmail = true;
				} else {
					isFbUserEmail = false;
				}
				// The new id is saved before account creation, so FBUserSignUp can post it as
				// user_id.
				PlayerPrefs.SetString ("user_id", N ["user_id"].ToString ());
				PlayerPrefs.Save ();
				GameManager.instance.UserId =N ["user_id"].ToString () ;
				isNewFbUser=true;
				// ask for name . and a popup of password on email(if empty otherwise not appeared) 
				LoginScriptReference.instance.loginHnadler.CreateAccount ();
			} else {
				// get info and make him logined 
				isNewFbUser=false;
				// A full login resets both Facebook flags to their default values.
				isFbUserEmail=true;
				PlayerPrefs.SetString("user_id", N["id"].ToString());
				PlayerPrefs.Save();
				GameManager.instance.UserId = N["id"].ToString();
				GameManager.instance.email = N["email"].ToString();
				GameManager.instance.UserName = N["name"].ToString();
				UserInfoDetailC.user_gender=N["gender"].ToString();
				UserInfoDetailC.user_skin=N["skin"].ToString();
				UserInfoDetailC.user_head=N["head"].ToString();
				LoginScriptReference.instance.loginHnadler.ChangePanelAfterLogin();
			}
			N = null;
		} catch(Exception e) {
			ShowPopup(string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	/// <summary>
	/// Sends the details gathered during account creation for the account that DecodeFBLogin stored
	/// under error_code "2".
	/// </summary>
	public void FBSignUp() {
		LoginScriptReference.instance.ShowProgressBar();
		StartCoroutine(FBUserSignUp());
	}
	
	private IEnumerator FBUserSignUp() {
		
		WWWForm webForm = new WWWForm();
		webForm.AddField("action", "updateFacebookDetail");
		webForm.AddField("facebookUserId", FB.UserId);
		webForm.AddField("accessToken", FB.AccessToken);
		// GameManager.instance.UserId must already hold the id saved by DecodeFBLogin, or the
		// server receives whatever id was set before.
		webForm.AddField("user_id", GameManager.instance.UserId);
		webForm.AddField("user_name", GameManager.instance.UserName);
		webForm.AddField("user_gender", GameManager.instance.gender);
		webForm.AddField("user_skin", GameManager.instance.skinType);
		webForm.AddField("user_head", GameManager.instance.faceType);
		webForm.AddField("user_email", GameManager.instance.email);
		webForm.AddField("user_password", GameManager.instance.password);
		WWW upload = new WWW(USER_URL, webForm);
		yield return upload;
		// hide the loading bar here
		LoginScriptReference.instance.HideProgressBar();
		if (upload.error == null) {
			DecodeFBSignUp(upload.text);
		} else {
			// no internet connection or the server may be down
			ShowPopup (string.Empty, "Please Check Your Network Connection !", "Dismiss");	
		}		
		upload.Dispose();
	}
	
	/// <summary>
	/// Any code other than "1" counts as success. OnUserSignUpComplete runs first and starts the
	/// background user-info fetch; then the returned profile is copied and the success screen
	/// shows.
	/// </summary>
	private void DecodeFBSignUp(string upload) {
		try {
			IDictionary N = (IDictionary)MiniJSON.JsonDecode(upload);
			if(N["error_code"].ToString() == "1") {
				ShowPopup(N["error_msg"].ToString());
			} else {
				OnUserSignUpComplete();
				// getting all the values from webservice but not holding else where
				GameManager.instance.email = N["email"].ToString();
				GameManager.instance.UserName = N["name"].ToString();
				UserInfoDetailC.user_gender=N["gender"].ToString();
				UserInfoDetailC.user_skin=N["skin"].ToString();
				UserInfoDetailC.user_head=N["head"].ToString();
				LoginScriptReference.instance.createAcc.SuccessfulSignUp();
			}
			N = null;	
		} catch(Exception e) {
			ShowPopup(string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	
	//	================================================================
	// 							push notifications
	//================================================================
	public void CallUserHungerPush() {
		// Unguarded and shows no dialog, but a transport failure still shows the network popup.
		StartCoroutine(UserHungerPush());
	}
	
	private IEnumerator UserHungerPush() {
		WWWForm webForm = new WWWForm();
		webForm.AddField("action", "userHungerPushDetail");
		webForm.AddField("user_id", GameManager.instance.UserId);
		WWW upload = new WWW(USER_URL, webForm);
		yield return upload;
		if(upload.error == null) {
			DecodeUserHungerPush(upload.text);
		} else {
			ShowPopup(string.Empty, "Please Check Your Network Connection !", "Dismiss");			
		}
		upload.Dispose();
	}
	
	
	/// <summary>
	/// Only error_code "1" produces a visible result, the server's message. A successful reply is
	/// parsed and nothing from it is used here.
	/// </summary>
	private void DecodeUserHungerPush(string upload) {
		try {	
			IDictionary N = (IDictionary)MiniJSON.JsonDecode(upload);
			if(N["error_code"].ToString() == "1") {
				ShowPopup(N["error_msg"].ToString());
			} else {
				IDictionary N1 = (IDictionary)N["data"];
			}
			N = null;
		} catch(Exception e) {
			ShowPopup(string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	
	// update time stamps
	public void CallUpdateHungerPush()
	{
		// Started after a meal or snack is locked and after a successful restore or revive, to
		// fetch new hunger push times.
		StartCoroutine(UpdateHungerPush());
	}

	private IEnumerator UpdateHungerPush() {
		
		WWWForm webForm = new WWWForm();
		webForm.AddField("action", "updateHungerPushDetail");
		webForm.AddField("user_id", GameManager.instance.UserId);
		WWW upload = new WWW(USER_URL, webForm);
		yield return upload;
		if(upload.error == null) {
			DecodeUpdateHungerPush(upload.text);
		} else {
			ShowPopup(string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
		upload.Dispose();
	}
	
	/// <summary>
	/// On success the "data" object is handed to SetUserPushHungerValues. A missing key or a badly
	/// formatted date throws into the catch, which shows the network popup.
	/// </summary>
	private void DecodeUpdateHungerPush(string upload) {
		try {		
			IDictionary N = (IDictionary)MiniJSON.JsonDecode(upload);
			if(N["error_code"].ToString() == "1") {
				ShowPopup(N["error_msg"].ToString());
			} else {
				IDictionary N1 = (IDictionary)N["data"];
				SetUserPushHungerValues(N1);
			}
		} catch(Exception e) {
			ShowPopup(string.Empty, "Please Check Your Network Connection !", "Dismiss");
		}
	}
	
	/// <summary>
	/// Parses four timestamps in the exact form "yyyy-MM-dd HH:mm:ss" and passes them in a fixed
	/// order to PushNotificationHandler.SetNotifications. The parsed values carry no time zone
	/// information.
	/// </summary>
	private void SetUserPushHungerValues(IDictionary data) {
		
		// convert date according to server time stamp

		System.DateTime fireDateTime30Percent = System.DateTime.ParseExact(data["t2_30"].ToString(), "yyyy-MM-dd HH:mm:ss", null);
		
		System.DateTime fireDateTime24Hr = System.DateTime.ParseExact(data["t4_0"].ToString(), "yyyy-MM-dd HH:mm:ss", null);
		
		System.DateTime fireDateTime48Hr = System.DateTime.ParseExact(data["t5_24"].ToString(), "yyyy-MM-dd HH:mm:ss", null);
		
		System.DateTime fireDateTime72Hr = System.DateTime.ParseExact(data["t6_48"].ToString(), "yyyy-MM-dd HH:mm:ss", null);
		// The argument order is t2_30, t4_0, t5_24, t6_48. Reordering the parsed values changes
		// which notification receives which time.
		PushNotificationHandler.instance.SetNotifications(fireDateTime30Percent, fireDateTime24Hr, fireDateTime48Hr, fireDateTime72Hr);
		
	}

	// common function
	
	internal void ShowProgressBar ()
	{
		// HideProgressBar clears isBackground, so the flag is read first.
		bool background = isBackground;
		// Clears any dialog already showing and, in background mode, consumes the flag, so
		// repeated Show calls never stack dialogs.
		HideProgressBar ();
		// In background mode nothing is shown and input is not blocked. The caller's later
		// HideProgressBar then finds the flag already false and takes the normal branch, which
		// unblocks input and hides the dialog.
		if (!background) {
			// Input is not blocked while a game popup is open, because the popup's own blocking is
			// already in place.
			if(!GameManager.instance.isPopUP)
				GameManager.instance.BlockInputALL (true);
			EtceteraAndroid.showProgressDialog ("Creating", "We are mentally and physically preparing your character...");
		}
	}
	
	public void HideProgressBar ()
	{
		// In the normal branch input is unblocked, unless a game popup is open, and the dialog is
		// hidden. In the background branch the flag is reset on the singleton and the dialog is
		// hidden, but input is left as it is.
		if (!isBackground) {
			if(!GameManager.instance.isPopUP)
				GameManager.instance.BlockInputALL (false);
			EtceteraAndroid.hideProgressDialog ();
		} else {
			instance.isBackground=false;
			EtceteraAndroid.hideProgressDialog ();
		}
	}
	
	public void ShowPopup (string msg)
	{
		// Prefixing an empty string turns a null message into an empty one before it reaches the
		// alert.
		EtceteraAndroid.showAlert (string.Empty, string.Empty + msg, "OK");
	}
	
	public void ShowPopup (string title, string msg, string okBtnName)
	{
		EtceteraAndroid.showAlert (title, msg, okBtnName);
	}
	
	/// <summary>
	/// Fields 0 and 1 are ignored; fields 2–5 are days, hours, minutes and seconds. For example
	/// "0:0:0:2:15:30" gives 7200 + 900 + 30 = 8130. Text with fewer than six fields, or a
	/// non-numeric field, throws.
	/// </summary>
	internal int StringToSeconds (string timeStamp)
	{
		string[] parts = timeStamp.Split (':');
		int secondsFromLastTime = int.Parse (parts [2]) * 24 * 60 * 60 + int.Parse (parts [3]) * 60 * 60 + int.Parse (parts [4]) * 60 + int.Parse (parts [5]);
		return secondsFromLastTime;
	}
	
	/// <summary>
	/// Formats seconds as hours:minutes with at least two digits each. Seconds are dropped and
	/// hours do not wrap at a day. For example 3725 gives "01:02", 36000 gives "10:00" and 90000
	/// gives "25:00".
	/// </summary>
	public string secondsToUiTimerText (int seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds (seconds);
		string hours = string.Empty;
		string minutes = string.Empty;
		// TotalHours is truncated to an int, so 3725 seconds (1.03 hours) shows as "01".
		if (t.TotalHours < 10)
			hours = "0" + (int)t.TotalHours;
		else
			hours = string.Empty + (int)t.TotalHours;
		if (t.Minutes < 10)
			minutes = "0" + t.Minutes;
		else
			minutes = string.Empty + t.Minutes;
		return hours + ":" + minutes;
	}
	#endregion
	#endregion

}
