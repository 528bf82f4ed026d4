/*
 * Drives the login scene and the account-creation scene: it routes between panels, checks typed
 * credentials before handing them to WebServiceManager, and walks the tutorial chain to scene 3.
 * After a login, ChangePanelAfterLogin starts a chain of coroutines. GetCharacterSkin posts for
 * the user's image, LoadSkin downloads it, SaveJPG stores it, and CrucialDetail fetches the
 * profile that DecodeUserInfoDetail copies into the static UserInfoDetailC before loading scene 3.
 * The create-account and forgot-password buttons share scene 2 and pass their choice through
 * GameManager.instance.isCreateAccountBtnClicked, which Start reads there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginHandlerScript : MonoBehaviour
{
	/* This script is fixed to work with login panel and it checks for username and 
	 * password.
	 */


	public UIInput userfield;
	/// <summary>
	/// LogIn reads both fields; passfield switches to masked input only once
	/// WhenPasswordInputIsPressed runs.
	/// </summary>
	public UIInput passfield;
	/// <summary>
	/// LogIn shows this marker when a field fails validation, and TimeWait hides it two seconds
	/// later; Start also hides it on scene 1.
	/// </summary>
	public GameObject invalidSprite;

	/// <summary>
	/// GetCharacterSkin posts the skin-image request here; CrucialDetail posts to its own literal
	/// address instead.
	/// </summary>
	private string SHOPPOSTURL = "http://admin.gameserver.example/shop/post";

	void Start ()
	{
		// Disables screen dimming; the setting is global to the app, not tied to this scene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Scene 1 is the login screen: fade in, show the login panel and reset the invalid marker.
		if (Application.loadedLevel == 1)
		{
			LoginScriptReference.instance.fader.PlayForward ();
			PanelEnablerLogin.instance.PanelEnabler ("Login Screen");
			invalidSprite.SetActive (false);
		}
		// Scene 2 serves both create-account and forgot-password, and the flag that CreateAccount
		// or ForgotPassword set just before LoadLevel(2) picks the panel.
		if (Application.loadedLevel == 2)
		{
			if (GameManager.instance.isCreateAccountBtnClicked)
			{
				PanelEnablerLogin.instance.PanelEnabler ("Name Your Champion Panel");
			}
			else
			{
				PanelEnablerLogin.instance.PanelEnabler ("Forgot Password Screen");
			}
		}
	}

	public void OnClick ()
	{
		BaseManager.instance.BtnClick ();
	}

	public void LogIn ()
	{
		// Both fields go through Validate.IsUserName, and only when both pass are they copied into
		// GameManager before the Login service is called.
		if (Validate.IsUserName (userfield.value) && Validate.IsUserName (passfield.value))
		{
			GameManager.instance.UserName = userfield.value;
			GameManager.instance.password = passfield.value;
			WebServiceManager.instance.CallService (WebServiceManager.serviceName.Login);

		} else
		{
			invalidSprite.SetActive (true);
			// The coroutine is started by name, so each failed attempt starts its own wait; with
			// failures at 0 s and 1.5 s the marker hides at 2 s, when the first wait ends.
			StartCoroutine ("TimeWait");
		}
	}

	public void WhenPasswordInputIsPressed ()
	{
		passfield.inputType = UIInput.InputType.Password;
	}

	public void AfterFailedAttempt ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		LoginScriptReference.instance.ShowPopup (string.Empty, "Please try again", "OK");
		LoginScriptReference.instance.fader.PlayForward ();
	}

	public void ChangePanelAfterLogin () 
	{
		// Starts the post-login chain; the scene changes only if DecodeUserInfoDetail succeeds at
		// its end.
		StartCoroutine (GetCharacterSkin ());
	
	}

	IEnumerator TimeWait ()
	{
		yield return new WaitForSeconds (2);
		invalidSprite.SetActive (false);
	}

	public void CreateAccount ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		GameManager.instance.isCreateAccountBtnClicked = true;
		// Scene 2 reads isCreateAccountBtnClicked in Start, so the flag has to be set before this
		// load.
		Application.LoadLevel (2);
	}

	public void ForgotPassword ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		GameManager.instance.isCreateAccountBtnClicked = false;
		Application.LoadLevel (2);
	}


	/// <summary>
	/// Each TutorialN handler fades and shows the next panel by name, giving the order Tutorial2,
	/// 3, 5, 6, 7, 8 and 10; Tutorial10 then leaves for scene 3.
	/// </summary>
	public void Tutorial1 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Tutorial2");
	}

	public void Tutorial2 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Tutorial3");
	}

	public void Tutorial3 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Tutorial5");
	}

	public void Tutorial5 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Tutorial6");
	}

	public void Tutorial6 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Tutorial7");
	}

	public void Tutorial7 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Tutorial8");
	}

	public void Tutorial8 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Tutorial10");

	}

	public void Tutorial10 ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		LoginScriptReference.instance.ShowProgressBar ();
		// Frees unused assets and forces a garbage collection before loading scene 3, so the new
		// scene starts with less memory held.
		Resources.UnloadUnusedAssets ();
		GC.Collect ();
		Application.LoadLevel (3);
		LoginScriptReference.instance.HideProgressBar ();
	}

	public IEnumerator GetCharacterSkin ()
	{
		// The progress bar covers only the request and is hidden as soon as it returns, before the
		// result is checked.
		LoginScriptReference.instance.ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		// The posted fields are action userGetImage and the user id that GameManager holds.
		webForm.AddField ("action", "userGetImage");
		webForm.AddField ("user_id", GameManager.instance.UserId);

		WWW upload = new WWW (SHOPPOSTURL, webForm);
		yield return upload;
		LoginScriptReference.instance.HideProgressBar ();
		// Only a transport error reaches the else branch; a server-side error comes back as text
		// and the decoder handles it.
		if (upload.error == null)
		{

			DecodeGetCharacterSkinValues (upload.text);

		} else
		{
			LoginScriptReference.instance.ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
	}

	/// <summary>
	/// Branches on the error_code string. A code of 0 downloads the picture named by data.pic_name
	/// through LoadSkin, which saves it and goes on to CrucialDetail. A code of 1 skips the picture
	/// and calls CrucialDetail directly, and any other code does nothing more. A missing key, or a
	/// reply that does not decode to a dictionary, ends in the catch and the network popup.
	/// </summary>
	void DecodeGetCharacterSkinValues (string upload)
	{
		try
		{
			
			IDictionary dict = (IDictionary)MiniJSON.JsonDecode (upload);

			if (dict ["error_code"].ToString () == "0")
			{

				IDictionary shopDetail;

				shopDetail = (IDictionary)(dict ["data"]);

				string getPhotoUrl = shopDetail ["pic_name"].ToString ();

				StartCoroutine (LoadSkin (getPhotoUrl));

			} else if (dict ["error_code"].ToString () == "1")
			{
				StartCoroutine (CrucialDetail ());
			}
		} catch (Exception e)
		{
			WebServiceManager.instance.ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
	}

	
	/// <summary>
	/// Downloads the image at the pic_name URL. On success the chain waits for SaveJPG, so the file
	/// is written before CrucialDetail starts.
	/// </summary>
	IEnumerator LoadSkin (string path)
	{

		WWW www = new WWW (path);

		yield return www;
		// Wait for download to complete

		if (www.error == null)
		{
			yield return StartCoroutine (SaveJPG (www.bytes));
		} else
		{
			LoginScriptReference.instance.ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
	}
	
	public IEnumerator SaveJPG (byte[] bytes)
	{
		// The file name is fixed under persistentDataPath, so each login overwrites the previous
		// skin image.
		string path = System.IO.Path.Combine (Application.persistentDataPath,"CharacterSkin.jpg");

		System.IO.File.WriteAllBytes (path, bytes);
		// Waits for the end of the frame after writing, then starts the profile request.
		yield return new WaitForEndOfFrame ();
		StartCoroutine (CrucialDetail ());
	}


	/// <summary>
	/// Fetches the profile with action userInfoDetail; this runs after the image is saved, or
	/// directly when the image request reports error_code 1.
	/// </summary>
	public IEnumerator CrucialDetail ()
	{
		LoginScriptReference.instance.ShowProgressBar ();
		WWWForm webForm = new WWWForm ();
		webForm.AddField ("action", "userInfoDetail");
		webForm.AddField ("user_id", GameManager.instance.UserId);
		WWW upload = new WWW ("http://admin.gameserver.example/user/post", webForm);
		yield return upload;
		LoginScriptReference.instance.HideProgressBar ();
		if (upload.error == null)
		{

			DecodeUserInfoDetail (upload.text);

		} else
		{
			LoginScriptReference.instance.ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
	}

	/// <summary>
	/// An error_code of 1 shows the server's error_msg; any other code, not only 0, is treated as
	/// success and data is read.
	/// </summary>
	void DecodeUserInfoDetail (string upload)
	{
		try
		{
			IDictionary dict = (IDictionary)MiniJSON.JsonDecode (upload);

			if (dict ["error_code"].ToString () == "1")
			{
				WebServiceManager.instance.ShowPopup (dict ["error_msg"].ToString ());
			} else
			{
				IDictionary userInfoDetail;
				
				userInfoDetail = (IDictionary)(dict ["data"]);
				// Copies each profile field as a string into the static UserInfoDetailC; if a key
				// is missing, the fields copied before it keep their new values and the catch
				// shows the network popup.
				UserInfoDetailC.user_name = userInfoDetail ["user_name"].ToString ();
				UserInfoDetailC.user_skin = userInfoDetail ["user_skin"].ToString ();
				UserInfoDetailC.user_gender = userInfoDetail ["user_gender"].ToString ();
				UserInfoDetailC.user_head = userInfoDetail ["user_head"].ToString ();
				UserInfoDetailC.costs_id = userInfoDetail ["costs_id"].ToString ();
				UserInfoDetailC.energy = userInfoDetail ["energy"].ToString ();
				UserInfoDetailC.hunger = userInfoDetail ["hunger"].ToString ();
				UserInfoDetailC.strength = userInfoDetail ["strength"].ToString ();
				UserInfoDetailC.level = userInfoDetail ["level"].ToString ();
				UserInfoDetailC.costs = userInfoDetail ["costs"].ToString ();
				UserInfoDetailC.point = userInfoDetail ["point"].ToString ();
				UserInfoDetailC.createdDate = userInfoDetail ["createdDate"].ToString ();
				UserInfoDetailC.modifiedDate = userInfoDetail ["modifiedDate"].ToString ();
				UserInfoDetailC.time_stamp = userInfoDetail ["time_stamp"].ToString ();
				UserInfoDetailC.hunger_values = userInfoDetail ["hunger_values"].ToString ();
				UserInfoDetailC.max_energy = userInfoDetail ["max_energy"].ToString ();
				UserInfoDetailC.max_exp = userInfoDetail ["max_exp"].ToString ();
				// min_exp is filled from the cum_exp key.
				UserInfoDetailC.min_exp = userInfoDetail ["cum_exp"].ToString ();
				UserInfoDetailC.work_start_time = userInfoDetail ["work_start_time"].ToString ();
				UserInfoDetailC.work_status = userInfoDetail ["work_status"].ToString ();
				UserInfoDetailC.work_level = userInfoDetail ["work_level"].ToString ();
				// Two values become whole seconds: work_difference goes through
				// WebServiceManager.StringToSeconds, and work_duration is read as minutes and
				// multiplied by 60, so 2.5 gives 150.
				UserInfoDetailC.work_differenceInSec = WebServiceManager.instance.StringToSeconds (userInfoDetail ["work_difference"].ToString ());
				UserInfoDetailC.work_durationInSec = (int)(float.Parse (userInfoDetail ["work_duration"].ToString ()) * 60f);
				UserInfoDetailC.sleep_status = userInfoDetail ["sleep_status"].ToString ();

				// Scene 3 loads only after every field above has been read.
				Application.LoadLevel (3);

				LoginScriptReference.instance.fader.PlayForward ();
			}
		} catch (Exception e)
		{
			WebServiceManager.instance.ShowPopup (string.Empty, "Please Check Your Network Connection!", "Dismiss");
		}
	}


}
