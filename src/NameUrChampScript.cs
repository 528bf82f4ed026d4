/*
 * Handles the name-your-champion panel: OnContinue checks the typed name and asks
 * WebServiceManager whether it is free, and the two response methods either move on to the gender
 * panel or show the taken marker.
 */
using UnityEngine;

public class NameUrChampScript : MonoBehaviour
{
	/*
	 * Function : This is the script for namee your champion 
	 * Scene : create account screen
	 * Panel : Name your champion 
	 */

	public UIInput userName;
	public GameObject invalid;
	public GameObject taken;

	void Start ()
	{
		invalid.SetActive (false);
		taken.SetActive (false);
	}

	public void OnContinue ()
	{
		invalid.SetActive (false);
		taken.SetActive (false);
		// An invalid name never reaches the server; a valid one is stored in
		// GameManager.instance.UserName first.
		if (Validate.IsUserName (userName.value))
		{
			GameManager.instance.UserName = userName.value;
			WebServiceManager.instance.CallService (WebServiceManager.serviceName.CheckNameAvail);
		} else
		{
			invalid.SetActive (true);
		}
	}

	/// <summary>
	/// Clearing both markers on every edit keeps an invalid or taken notice from the old text off
	/// the new text.
	/// </summary>
	public void OnChaging ()
	{
		invalid.SetActive (false);
		taken.SetActive (false);
	}

	public void ContinueResponsePositive ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		UserInfoDetailC.user_name = userName.value;
		PanelEnablerLogin.instance.PanelEnabler ("Gender Panel");
	}

	public void ContinueResponseNegative ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		taken.SetActive (true);
	}
}
