/*
 * Drives the settings screen and its two sub-screens, contact and change-password, by swapping
 * which panels are active through GameManager and showing the fader before each swap. Contact and
 * password input is handed to WebServiceManager, and results come back through
 * ShowContactScreenConfirmationPopup and ShowPasswordPopup. isPasswordChangedSuccess carries the
 * last password result to the close button. Reset and logout each open a confirmation panel and
 * disable the top-down camera until yes or no is pressed, while the sound and music toggles store
 * 1 or 0 in PlayerPrefs and mirror BaseManager's mute flags.
 */
using UnityEngine;

public class SettingScreenHandler : MonoBehaviour 
{
	// GameObjects Reference
	public GameObject SettingScreen, ContactScreen, PasswordScreen, passwordScreenSuccessLabel, passwordScreenFailedLabel;
	public UIToggle soundToggle, musicToggle;
	public GameObject contactScreenConfirmationPopUp, PasswordPopUp, changePasswordInvalidSprite;
	public UILabel contactCategory;
	public UIInput contactDescription, oldPassword, newPassword, confirmNewPassword;

	/// <summary>
	/// Set only by ShowPasswordPopup; decides whether closing the popup returns to settings or
	/// keeps the password screen with cleared fields.
	/// </summary>
	private bool isPasswordChangedSuccess;

	public GameObject logOutPanel;
	public GameObject resetPanel;

	public UIScrollView settingScreenScrollView;

	/// <summary>
	/// Raises the enable event of the game object.
	/// </summary>
	void OnEnable()
	{
		// Runs each time the settings screen is enabled, so it never reopens scrolled partway
		// down.
		settingScreenScrollView.ResetPosition();
	}

	/// <summary>
	/// Changes the password.
	/// </summary>
	public void ChangePasswordClicked()
	{
		// Clears all three fields before showing the screen, so values typed on an earlier visit
		// are not submitted again.
		oldPassword.value = newPassword.value = confirmNewPassword.value = string.Empty;
		MainScriptReference.instance.ShowFader();
		// The invalid-length sprite and the result popup are hidden here too, so a new visit
		// starts without a stale error.
		GameManager.instance.Deactivate(SettingScreen,ContactScreen, PasswordPopUp, changePasswordInvalidSprite);
		GameManager.instance.Activate(PasswordScreen);
	}

	/// <summary>
	/// Contacts the button pressed.
	/// </summary>
	public void ContactButtonPressed()
	{
		contactDescription.value = string.Empty;
		MainScriptReference.instance.ShowFader();
		GameManager.instance.Deactivate(SettingScreen,PasswordScreen,contactScreenConfirmationPopUp);
		GameManager.instance.Activate(ContactScreen);
	}

	/// <summary>
	/// Contact screen close button pressed.
	/// </summary>
	public void ContactScreenCloseButtonPressed()
	{
		MainScriptReference.instance.ShowFader();
		// Closing after a submission also dismisses the confirmation popup, which the cancel
		// button does not do.
		GameManager.instance.DeactivatePopUp(contactScreenConfirmationPopUp);
		GameManager.instance.Deactivate(PasswordScreen, ContactScreen);
		GameManager.instance.Activate(SettingScreen);
		settingScreenScrollView.ResetPosition();
	}

	/// <summary>
	/// Contacts the screen submit button pressed.
	/// </summary>
	public void ContactScreenSubmitButtonPressed()
	{
		SendContactInformation();
	}

	/// <summary>
	/// Contact screen cancel button pressed.
	/// </summary>
	public void ContactScreenCancelButtonPressed()
	{
		MainScriptReference.instance.ShowFader();
		GameManager.instance.Deactivate(PasswordScreen, ContactScreen);
		GameManager.instance.Activate(SettingScreen);
		settingScreenScrollView.ResetPosition();
	}

	//********************* Screen Model ******************************

	/// <summary>
	/// Sends the contact information.
	/// </summary>
	private void SendContactInformation()
	{
		string categoryName = contactCategory.text;
		string contactDescriptionText = contactDescription.value;
		// The category label text and description are sent without any check; the confirmation
		// popup appears only when ShowContactScreenConfirmationPopup is called.
		WebServiceManager.instance.CallSendContact(categoryName, contactDescriptionText);
	}

	/// <summary>
	/// Shows the contact screen confirmation popup.
	/// </summary>
	internal void ShowContactScreenConfirmationPopup()
	{
		// Nothing in this class calls this; it is internal so other code can show the
		// confirmation.
		MainScriptReference.instance.ShowFader();
		GameManager.instance.ActivatePopUp(contactScreenConfirmationPopUp);
	}

	public void WhenoldPasswordInputIsPressed()
	{
		// Masks the field once it is pressed; nothing here switches it back to plain input.
		oldPassword.inputType = UIInput.InputType.Password;
	}
	
	public void WhennewPasswordInputIsPressed()
	{
		newPassword.inputType = UIInput.InputType.Password;
	}

	public void WhenconfirmNewPasswordInputIsPressed()
	{
		confirmNewPassword.inputType = UIInput.InputType.Password;
	}
	
	/// <summary>
	/// Password screen cancel button pressed.
	/// </summary>
	public void PasswordCancelButtonPressed()
	{
		MainScriptReference.instance.ShowFader();
		GameManager.instance.Deactivate(PasswordScreen, ContactScreen);
		GameManager.instance.Activate(SettingScreen);
		settingScreenScrollView.ResetPosition();
	}

	public void PasswordSubmitButtonPressed()
	{
		CheckForPasswordValidation();
	}

	/// <summary>
	/// Call when the password Close button is pressed.
	/// </summary>
	public void PasswordCloseButtonPressed()
	{
		MainScriptReference.instance.ShowFader();
		GameManager.instance.DeactivatePopUp(PasswordPopUp);
		if(isPasswordChangedSuccess)
		{
			GameManager.instance.Deactivate(PasswordScreen, ContactScreen);
			GameManager.instance.Activate(SettingScreen);
			settingScreenScrollView.ResetPosition();
		}else
		{
			// On failure the popup closes and every field is emptied, so the user must retype all
			// three.
			oldPassword.value = newPassword.value = confirmNewPassword.value = string.Empty;
		}
			
	}

	private void CheckForPasswordValidation()
	{
		// Checks run in order: all three non-empty, then new equals confirm, then length; empty
		// fields or a mismatch show the failed popup.
		if((oldPassword.value != string.Empty) && (newPassword.value != string.Empty) && (confirmNewPassword.value != string.Empty))
		{
			if(newPassword.value == confirmNewPassword.value)
			{
				// Requires at least six characters: "abc12" (5) only activates the invalid sprite
				// with no popup, while a matching "secret1" (7) is sent to the server.
				if(newPassword.value.Length > 5)
				{
					WebServiceManager.instance.CallChangePassword(oldPassword.value,newPassword.value);
				}else
				{
					// This branch leaves isPasswordChangedSuccess unchanged and opens no popup.
					GameManager.instance.Activate(changePasswordInvalidSprite);
				}
				
			}else
			{
				ShowPasswordPopup(false);
			}
		}else
		{
			ShowPasswordPopup(false);
		}
	}
	
	/// <summary>
	/// Shows the password popup.
	/// </summary>
	/// <param name="isSuccess">If set to <c>true</c> is success.</param>
	public void ShowPasswordPopup(bool isSuccess)
	{
		// The flag is set before the popup opens, so PasswordCloseButtonPressed reads the result
		// of this call.
		MainScriptReference.instance.ShowFader();
		if(isSuccess)
		{
			isPasswordChangedSuccess = true;
			passwordScreenSuccessLabel.SetActive(true);
			passwordScreenFailedLabel.SetActive(false);
		}else
		{
			isPasswordChangedSuccess = false;
			passwordScreenSuccessLabel.SetActive(false);
			passwordScreenFailedLabel.SetActive(true);
		}
		
		GameManager.instance.ActivatePopUp(PasswordPopUp);
	}
	
	//************************Reset****************
	
	public void ResetUser()
	{
		resetPanel.SetActive(true);
		// The camera stays disabled while the panel is open; ResetNoPressed re-enables it, and
		// ResetYesPressed goes through the same path after sending the request.
		MainScriptReference.instance.topDownCam.enabled = false;
		// Gives the scroll view a vertical momentum of 0.25 as the panel opens.
		settingScreenScrollView.currentMomentum = new Vector3(0, 0.25f, 0);
	}
	
	public void ResetYesPressed()
	{
		WebServiceManager.instance.ResetUser();
		ResetNoPressed();
	}
	
	public void ResetNoPressed()
	{
		resetPanel.SetActive(false);
		MainScriptReference.instance.topDownCam.enabled = true;
	}
	
	//*****************Logout*************
	
	public void LogoutButtonPressed()
	{
		logOutPanel.SetActive(true);
		MainScriptReference.instance.topDownCam.enabled = false;
	}
	
	public void LogoutYesPressed()
	{
		// Logout is requested before the panel closes and the camera is re-enabled.
		CharacterManager.instance.LogoutUser();
		LogoutNoPressed();
	}
	
	public void LogoutNoPressed()
	{
		logOutPanel.SetActive(false);
		MainScriptReference.instance.topDownCam.enabled = true;
	}

	//*******************************Sound Music Toggle*************************************************

	/// <summary>
	/// Raises the sound toggle changed event.
	/// </summary>
	public void SoundToggleChanged()
	{
		if(soundToggle.value)
		{
			// Stored as 1 for on and 0 for off; BaseManager's flag is the inverse, true meaning
			// muted.
			PlayerPrefs.SetInt("Sound",1);
			BaseManager.instance.isSoundMute = false;
		}else
		{
			PlayerPrefs.SetInt("Sound",0);
			BaseManager.instance.isSoundMute = true;
		}
		
		// Writes the preference to disk immediately, so the choice survives an unexpected quit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Raises the music toggle changed event.
	/// </summary>
	public void MusicToggleChanged()
	{
		if(musicToggle.value)
		{
			PlayerPrefs.SetInt("Music",1);
			BaseManager.instance.isMusicMute = false;
			// The AudioSource is muted only when globalMusic exists, while the flag and preference
			// are updated either way.
			if(BaseManager.globalMusic)
				BaseManager.globalMusic.GetComponent<AudioSource>().mute = false;
		}else
		{
			PlayerPrefs.SetInt("Music",0);
			BaseManager.instance.isMusicMute = true;
			if(BaseManager.globalMusic)
				BaseManager.globalMusic.GetComponent<AudioSource>().mute = true;
		}
		PlayerPrefs.Save();
	}
}
