/*
 * Lets the player pick a face from the one scroll view that matches the chosen gender and
 * complexion. PrepareSelectFaceScreen has to run first: it activates that view and caches its
 * first three children as Light, Mid and Dark, plus its UICenterOnChild, all of which Start and
 * UpdateCounter read. After each drag, the centered child's name is matched to index 1, 2 or 3.
 * OnClickContinue stores that index, then either opens the Create Account panel or signs up
 * through WebServiceManager.FBSignUp with default credentials.
 */
using UnityEngine;

public class SelectFaceScreenScript : MonoBehaviour
{
	public UIScrollView[] scrollViewMale;
	public UIScrollView[] scrollViewFemale;
	UIDragScrollView Light;
	UIDragScrollView Mid;
	UIDragScrollView Dark;
	private string checkStringMale = "M";
	private string checkStringFemale = "F";
	private UIScrollView activeScroll;
	private int index;
	private UICenterOnChild centerChild;
	internal string currentSelectedGender;
	/// <summary>
	/// Nullable; stays null until PrepareSelectFaceScreen sets it.
	/// </summary>
	internal int? currentSelectedComplexion;

	void Start ()
	{
		activeScroll.onDragFinished += UpdateCounter;

		// Picks up the child centered before any drag; if its name matches none of the three,
		// index keeps its previous value, which is 0 at first.
		if (centerChild.centeredObject.name == Light.name)
		{
			print ("Center Child : " + centerChild.centeredObject.name + " Selected obj : " + Light.name);
			index = 1;
		} else if (centerChild.centeredObject.name == Mid.name)
		{
			print ("Center Child : " + centerChild.centeredObject.name + " Selected obj : " + Mid.name);
			index = 2;
		} else if (centerChild.centeredObject.name == Dark.name)
		{
			index = 3;
			print ("Center Child : " + centerChild.centeredObject.name + " Selected obj : " + Dark.name);
		}
	}

	void OnEnable ()
	{
		// Start runs once, so a screen shown again subscribes here, as OnDisable unsubscribes.
		if (activeScroll != null)
		{
			activeScroll.onDragFinished += UpdateCounter;
		}
	}

	void OnDisable ()
	{
		if (activeScroll.onDragFinished != null)
		{
			activeScroll.onDragFinished -= UpdateCounter;
		}
	}

	void UpdateCounter ()
	{
		if (centerChild.centeredObject.name == Light.name)
		{
			print ("Center Child : " + centerChild.centeredObject.name + " Selected obj : " + Light.name);
			index = 1;
		} else if (centerChild.centeredObject.name == Mid.name)
		{
			print ("Center Child : " + centerChild.centeredObject.name + " Selected obj : " + Mid.name);
			index = 2;
		} else if (centerChild.centeredObject.name == Dark.name)
		{
			index = 3;
			print ("Center Child : " + centerChild.centeredObject.name + " Selected obj : " + Dark.name);
		}
	}

	public void OnClickContinue ()
	{
		GameManager.instance.faceType = index;
		UserInfoDetailC.user_head = index.ToString ();

		// isFbUserEmail picks the path: true goes to the Create Account panel, while false fills a
		// placeholder email and password and signs up at once.
		if (WebServiceManager.instance.isFbUserEmail)
		{
			LoginScriptReference.instance.fader.PlayForward ();
			PanelEnablerLogin.instance.PanelEnabler ("Create Account");
		} else
		{
			GameManager.instance.email = "DefaultEmail";
			GameManager.instance.password = "DefaultPassword";
			WebServiceManager.instance.FBSignUp ();
		}
	}



	/// <summary>
	/// gender is compared with "M" and "F", and complexion 1 to 3 picks array slot complexion-1.
	/// For "F" and 2, all six views are hidden and only scrollViewFemale[1] is shown. Any other
	/// gender leaves every view and activeScroll as they were. Both arrays need at least three
	/// entries.
	/// </summary>
	public void PrepareSelectFaceScreen (string gender, int complexion)
	{
		currentSelectedGender = gender;
		currentSelectedComplexion = complexion;

		for (int i = 0; i < 3; i++)
		{
			if (gender == checkStringMale)
			{
				scrollViewFemale [i].gameObject.SetActive (false);
				scrollViewMale [i].gameObject.SetActive (false);
				if (i == complexion - 1)
				{
					scrollViewMale [i].gameObject.SetActive (true);
					activeScroll = scrollViewMale [i];
				}
			} else if (gender == checkStringFemale)
			{
				scrollViewFemale [i].gameObject.SetActive (false);
				scrollViewMale [i].gameObject.SetActive (false);
				if (i == complexion - 1)
				{
					scrollViewFemale [i].gameObject.SetActive (true);
					activeScroll = scrollViewFemale [i];
				}
			}
		}

		// Children 0, 1 and 2 of the active view become Light, Mid and Dark, so the view needs at
		// least three children in that order.
		for (int i = 0; i < 3; i++)
		{
			if (i == 0)
				Light = activeScroll.gameObject.transform.GetChild (i).gameObject.GetComponent<UIDragScrollView> ();
			else if (i == 1)
				Mid = activeScroll.gameObject.transform.GetChild (i).gameObject.GetComponent<UIDragScrollView> ();
			else
				Dark = activeScroll.gameObject.transform.GetChild (i).gameObject.GetComponent<UIDragScrollView> ();
		}

		centerChild = activeScroll.GetComponent<UICenterOnChild> ();
	}

}
