using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Makes the player's character from the saved gender, skin and face, and holds the character, its
/// bones and the gym equipment for the other scripts.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	#region Singleton

	private static CharacterManager _instance = null;

	/// <summary>
	/// The one in the scene, which has its prefabs and equipment wired. An empty one is never
	/// created: it would have no character to give.
	/// </summary>
	public static CharacterManager instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(CharacterManager)) as CharacterManager;
			}
			return _instance;
		}
	}

	#endregion Singleton

	#region Variable_Declaration

	public GameObject malePrefab;
	public GameObject femalePrefab;

	// The equipment lives in the scene; gymEquipment is the root that holds it.
	public GameObject gymEquipment;
	public GameObject DBellL;
	public GameObject DBellR;
	public GameObject TMill;
	public GameObject Bar;
	public GameObject BBell;
	public GameObject Bench;
	public GameObject LPress;
	public GameObject Plate;
	public GameObject Bed;

	// Filled by SpawnCharacter.
	[HideInInspector]
	public GameObject character;
	[HideInInspector]
	public SkinnedMeshRenderer skinMeshRenderer;
	[HideInInspector]
	public Transform barbellTransform;
	[HideInInspector]
	public Transform feet;
	[HideInInspector]
	public Transform rightHandPos;
	[HideInInspector]
	public Transform leftHandPos;

	private const string skinFileName = "CharacterSkin.jpg";

	// What SaveCharTransform kept.
	private bool isTransformSaved;
	private Vector3 savedPosition;
	private Quaternion savedRotation;
	private Vector3 savedScale;

	#endregion Variable_Declaration

	/// <summary>
	/// Makes the character for UserInfoDetailC.user_gender, shows the face user_head, puts on the
	/// skin (the saved CharacterSkin.jpg, else the bare skin user_skin until the server's skin is
	/// downloaded) and fills the fields.
	/// </summary>
	public void SpawnCharacter()
	{
		if (character)
		{
			Destroy(character);
		}

		GameObject prefab = UserInfoDetailC.user_gender == "M" ? malePrefab : femalePrefab;
		character = Instantiate(prefab) as GameObject;
		character.name = prefab.name;
		character.SetActive(true);

		Transform[] parts = character.GetComponentsInChildren<Transform>(true);

		// Only the chosen face (Head1, Head2, ...) is shown.
		string head = "Head" + UserInfoDetailC.user_head;
		int faceNumber;
		foreach (Transform part in parts)
		{
			if (part.name.StartsWith("Head", StringComparison.Ordinal) && int.TryParse(part.name.Substring(4), out faceNumber))
			{
				part.gameObject.SetActive(part.name == head);
			}
		}

		skinMeshRenderer = FindPart(parts, "Body").GetComponent<SkinnedMeshRenderer>();
		barbellTransform = FindPart(parts, "BarbellPos");
		feet = FindPart(parts, "Feet");
		rightHandPos = FindPart(parts, "RightHandPos");
		leftHandPos = FindPart(parts, "LeftHandPos");

		string path = Path.Combine(Application.persistentDataPath, skinFileName);
		if (File.Exists(path))
		{
			Texture2D skin = new Texture2D(2, 2);
			skin.LoadImage(File.ReadAllBytes(path));
			skinMeshRenderer.material.mainTexture = skin;
		}
		else
		{
			// The server keeps the skin once it has one; its download puts it on through SaveJPG.
			skinMeshRenderer.material.mainTexture = BareSkin();
			WebServiceManager.instance.StartCoroutine(WebServiceManager.instance.GetCharacterSkin());
		}
	}

	/// <summary>
	/// The skin without accessories for the user's gender and skin tone, e.g. "Male/Skin/1".
	/// </summary>
	internal Texture2D BareSkin()
	{
		string genderPath = UserInfoDetailC.user_gender == "M" ? "Male/" : "Female/";
		return Resources.Load<Texture2D>(genderPath + "Skin/" + UserInfoDetailC.user_skin);
	}

	private Transform FindPart(Transform[] parts, string partName)
	{
		return Array.Find(parts, part => part.name == partName);
	}

	/// <summary>
	/// Lists the twelve body buttons under the Anchor in MainScriptReference: those under its
	/// "Front" child in front, those under "Back" in back, and all in BodyButtons.
	/// </summary>
	public void ExerciseBtnReference()
	{
		MainScriptReference refs = MainScriptReference.instance;
		refs.front.Clear();
		refs.back.Clear();
		refs.BodyButtons.Clear();

		foreach (Transform button in refs.Anchor.GetComponentsInChildren<Transform>(true))
		{
			if (!Enum.IsDefined(typeof(TrainScreenHandler.Buttons), button.name))
			{
				continue;
			}
			refs.BodyButtons.Add(button.gameObject);
			if (button.parent.name == "Back")
			{
				refs.back.Add(button.gameObject);
			}
			else
			{
				refs.front.Add(button.gameObject);
			}
		}
	}

	/// <summary>
	/// Puts the character and the Anchor under the Train screen (isTrain) or the Home screen, where
	/// BodyButtonAction looks for them, and turns the character to face front.
	/// </summary>
	public void ResetCharacter(bool isTrain)
	{
		MainScriptReference refs = MainScriptReference.instance;
		Transform screen = isTrain ? refs.TrainScreen.transform : refs.HomeScreen.transform;

		character.transform.parent = screen;
		refs.Anchor.transform.parent = screen;

		character.transform.eulerAngles = new Vector3(0, 180, 0);
		refs.front.ForEach(x => x.SetActive(true));
		refs.back.ForEach(x => x.SetActive(false));
	}

	/// <summary>
	/// Keeps the character's position, rotation and scale.
	/// </summary>
	public void SaveCharTransform()
	{
		savedPosition = character.transform.position;
		savedRotation = character.transform.rotation;
		savedScale = character.transform.localScale;
		isTransformSaved = true;
	}

	/// <summary>
	/// Gives the character back what SaveCharTransform kept; nothing before that.
	/// </summary>
	public void ResetCharacterToPreviousTransform()
	{
		if (!isTransformSaved)
		{
			return;
		}
		character.transform.position = savedPosition;
		character.transform.rotation = savedRotation;
		character.transform.localScale = savedScale;
	}

	/// <summary>
	/// Forgets the saved login and skin, leaves Facebook, cancels the reminders, drops the persistent
	/// objects that hold this scene's objects and goes to the login scene.
	/// </summary>
	public void LogoutUser()
	{
		// Loading logs in again by itself while this key is there.
		PlayerPrefs.DeleteKey("user_id");

		if (FacebookManager.instance.isLoggedThroughFB)
		{
			FacebookManager.instance.CallFBLogout();
			FacebookManager.instance.isLoggedThroughFB = false;
		}

		PushNotificationHandler.instance.CancelNotifications();
		PushNotificationHandler.instance.CancelSleepNotification();

		// The old user's background checks run on WebServiceManager, which outlives this scene.
		WebServiceManager.instance.StopAllCoroutines();

		// The next user's skin is downloaded again; one with none on the server must not get this one.
		DeleteFile();

		// These persist across loads but hold this scene's objects; the next game scene brings new ones.
		Destroy(NormalMapper.instance.gameObject);
		Destroy(MainScriptReference.instance.gameObject);
		Destroy(InAppCoinPurchaseScript.instance.gameObject);
		Destroy(PushNotificationHandler.instance.gameObject);

		Application.LoadLevel(1);
	}

	/// <summary>
	/// Removes the saved skin, once the server keeps it.
	/// </summary>
	public void DeleteFile()
	{
		string path = Path.Combine(Application.persistentDataPath, skinFileName);
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}
}
