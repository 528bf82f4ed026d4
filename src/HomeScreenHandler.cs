/*
 * Drives the home screen by opening and closing the account and achievement popups behind a
 * blocker, filling the account labels from the static UserInfoDetailC values, and running the
 * character's idle or sleep animation. Opening a popup asks WebServiceManager for data and hides
 * the MainScriptReference anchor. Closing it shows the anchor again and restarts the sleep pose or
 * the timed idle loop, depending on sleep_status. The idle loop is a repeating Invoke of
 * PlayAnimation, so it keeps running until CancelAnimationInvoke stops it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomeScreenHandler : MonoBehaviour
{
	public GameObject achievementBtn;
	public GameObject accountBtn;

	public GameObject achievementPopup;
	public GameObject myAccPopUp;

	public GameObject blocker;

	internal AnimationClip homeScreenAnimationClip;

	/// <summary>
	/// ShowPopUp dims and unticks each of these achievement rows, and GetItem searches them by
	/// name.
	/// </summary>
	public List<GameObject> achievementListItems = new List<GameObject>();

	public UIScrollView scrollViewMyAcc;
	public UIScrollView scrollViewAch;
	public UIScrollBar scrollBarMyAcc;
	public UIScrollBar scrollBarAch;

	/// <summary>
	/// These labels are hidden from the Inspector, so they have to be assigned before
	/// UpdateMyAccount runs.
	/// </summary>
	[HideInInspector]
	public UILabel nameLabel;
	[HideInInspector]
	public UILabel emailLabel;
	[HideInInspector]
	public UILabel expLabel;

	[HideInInspector]
	public UILabel pecsLabel;
	[HideInInspector]
	public UILabel absLabel;
	[HideInInspector]
	public UILabel forearmsLabel;
	[HideInInspector]
	public UILabel quadsLabel;
	[HideInInspector]
	public UILabel tricepsLabel;
	[HideInInspector]
	public UILabel shouldersLabel;
	[HideInInspector]
	public UILabel bicepsLabel;
	[HideInInspector]
	public UILabel ubLabel;
	[HideInInspector]
	public UILabel lbLabel;
	[HideInInspector]
	public UILabel calvesLabel;
	[HideInInspector]
	public UILabel glutesLabel;
	[HideInInspector]
	public UILabel hamstringsLabel;

	[HideInInspector]
	public UILabel favSetTypeLabel;

	[HideInInspector]
	public UILabel hungerLabel;

	[HideInInspector]
	public UILabel energyLabel;

	private void Start()
	{
		// Both popups and the blocker start hidden until ShowPopUp brings one up.
		GameManager.instance.Deactivate(new GameObject[]{
			 achievementPopup, myAccPopUp, blocker
		});
	}

	/// <summary>
	/// Show the account and achievement PopUps
	/// </summary>
	/// <param name="go">Passed value for respective popup</param>
	public void ShowPopUp(GameObject go)
	{
		// Any popup other than the account one is handled as the achievement popup.
		if (go == myAccPopUp)
		{
			WebServiceManager.instance.MyAccountButtonPressed();
			scrollBarMyAcc.value = 0;
			// The bar goes back to the top with a small handle, and the view bounds are recomputed
			// so the scroll state from the last opening does not carry over.
			scrollBarMyAcc.barSize = 0.2f;
			scrollViewMyAcc.InvalidateBounds();
		}
		else
		{
			// The scroll reset sits inside the loop, so an empty achievementListItems leaves the
			// achievement scroll bar where it was.
			foreach (var item in achievementListItems)
			{
				scrollBarAch.value = 0;
				scrollBarAch.barSize = 0.2f;
				scrollViewAch.InvalidateBounds();

				// Each row starts at half opacity with its toggle off.
				GetWidget(item).alpha = 0.5f;
				GetToggle(item).value = false;
			}
			WebServiceManager.instance.AchievementBtnPressed();
		}
		GameManager.instance.ActivatePopUp(new GameObject[] { go });
		// HidePopUp reverses both of these steps.
		blocker.SetActive(true);
		MainScriptReference.instance.Anchor.SetActive(false);
	}

	/// <summary>
	/// Hide the account and achievement PopUps
	/// </summary>
	/// <param name="go">Passed GameObject of respective popup</param>
	public void HidePopUp(GameObject go)
	{
		GameManager.instance.DeactivatePopUp(new GameObject[] { go });
		blocker.SetActive(false);
		MainScriptReference.instance.Anchor.SetActive(true);

		// sleep_status is compared as the string "1", and any other value, null included, falls
		// through to the idle loop.
		if (UserInfoDetailC.sleep_status == "1")
		{
			// This goes through the handler registered on MainScriptReference rather than through
			// this instance.
			MainScriptReference.instance.homeScreenHandler.PlaySleepAnimaton();
		}
		else
		{
			MainScriptReference.instance.homeScreenHandler.PlayRandomHomeScreenIdleAnimation();
		}
	}

	/// <summary>
	/// Start the random time based idling animation for home screen character
	/// </summary>
	public void PlayRandomHomeScreenIdleAnimation()
	{
		// The old schedule is cancelled first, so repeated calls do not stack.
		CancelAnimationInvoke();
		// The first clip plays after 2.5 seconds and then one plays every 7 seconds. Invoke finds
		// the method by its name string, so renaming PlayAnimation stops the loop.
		InvokeRepeating("PlayAnimation", 2.5f, 7f);
	}

	/// <summary>
	/// Each tick hides the bed and plays one of the four idle clips, picked at random.
	/// </summary>
	private void PlayAnimation()
	{
		//Instantly turning off the bed object for animation
		CharacterManager.instance.Bed.SetActive(false);

		//The idle clips to pick from
		var idleClips = "IdleLookAROUND|IdleLOOP|IdlePOSE|IdleSCRATCH";

		//Make an array from the string.
		var idleClipNames = idleClips.Split('|');

		//Create an object of the system.Random
		System.Random r = new System.Random();

		//Take a random clip
		var idleClip = idleClipNames[r.Next(idleClipNames.Length)];

		//Play the idling animation.
		CharacterManager.instance.character.GetComponent<Animation>().Play(idleClip);
	}

	/// <summary>
	/// Play Sleep animation for character and plays bed object
	/// </summary>
	public void PlaySleepAnimaton()
	{
		// The equipment parent is switched on but each child is switched off. The bed is enabled
		// after the loop, so it stays visible even if it is one of those children.
		CharacterManager.instance.gymEquipment.SetActive(true);
		int childCount = CharacterManager.instance.gymEquipment.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			GameManager.instance.Deactivate(new GameObject[] {
					CharacterManager.instance.gymEquipment.transform.GetChild(i).gameObject
				});
		}
		CharacterManager.instance.Bed.SetActive(true);		
		// Starting RestSTART at 4 seconds skips the clip's first four seconds.
		CharacterManager.instance.character.GetComponent<Animation>()["RestSTART"].time = 4f;
		CharacterManager.instance.character.GetComponent<Animation>().Play("RestSTART");
	}

	/// <summary>
	/// Cancels the repeating idle animation calls for this script
	/// </summary>
	public void CancelAnimationInvoke()
	{
		CancelInvoke("PlayAnimation");
	}

	internal void UpdateMyAccount()
	{
		// Muscle levels pass through ToString, while the name, email, experience, hunger and
		// energy values are assigned as they are.
		nameLabel.text = UserInfoDetailC.user_name;
		emailLabel.text = UserInfoDetailC.email;
		expLabel.text = UserInfoDetailC.experience;

		pecsLabel.text = UserInfoDetailC.muscle_level_pecs.ToString();
		absLabel.text = UserInfoDetailC.muscle_level_abs.ToString();
		forearmsLabel.text = UserInfoDetailC.muscle_level_forearms.ToString();
		quadsLabel.text = UserInfoDetailC.muscle_level_quads.ToString();
		tricepsLabel.text = UserInfoDetailC.muscle_level_triceps.ToString();
		shouldersLabel.text = UserInfoDetailC.muscle_level_shoulders.ToString();
		bicepsLabel.text = UserInfoDetailC.muscle_level_biceps.ToString();
		ubLabel.text = UserInfoDetailC.muscle_level_upperback.ToString();
		lbLabel.text = UserInfoDetailC.muscle_level_lowerback.ToString();
		calvesLabel.text = UserInfoDetailC.muscle_level_calves.ToString();
		glutesLabel.text = UserInfoDetailC.muscle_level_glutes.ToString();
		hamstringsLabel.text = UserInfoDetailC.muscle_level_hamstrings.ToString();

		hungerLabel.text = UserInfoDetailC.hunger;
		energyLabel.text = UserInfoDetailC.energy;

		CalculateFavSet();
	}

	internal void CalculateFavSet()
	{
		// Ties go to the earlier branch. For example, power 5, balanced 5 and endurance 3 shows
		// Power. Endurance appears only when it is strictly greater than both others.
		if (UserInfoDetailC.power >= UserInfoDetailC.balanced && UserInfoDetailC.power >= UserInfoDetailC.endurance)
		{
			favSetTypeLabel.text = "Power";
		}
		else if (UserInfoDetailC.balanced >= UserInfoDetailC.power &&
		         UserInfoDetailC.balanced >= UserInfoDetailC.endurance)
		{
			favSetTypeLabel.text = "Balanced";
		}
		else
		{
			favSetTypeLabel.text = "Endurance";
		}
	}

	//Get Widget from GameObject
	internal UIWidget GetWidget(GameObject param)
	{
		return param.GetComponent<UIWidget>();
	}

	//Get Toggle from GameObject
	internal UIToggle GetToggle(GameObject param)
	{
		// The search covers the object and its children, inactive ones included, and takes the
		// first UIToggle. If there is none, indexing [0] throws.
		return param.transform.GetComponentsInChildren<UIToggle>(true)[0];
	}

	//Finds item
	internal GameObject GetItem(string gameobjName)
	{
		// Returns the first row with exactly that name, or null if none matches.
		return achievementListItems.Find(item => item.name == gameobjName);
	}
}
