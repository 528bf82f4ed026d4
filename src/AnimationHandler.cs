using UnityEngine;
using System.Collections;
using System.Linq;


/// <summary>
/// Animation handler used to set and play animations
/// </summary>
public class AnimationHandler : MonoBehaviour {

	/// <summary>
	/// The d bell l.
	/// </summary>
	public GameObject DBellL;

	/// <summary>
	/// The d bell r.
	/// </summary>
	public GameObject DBellR;

	/// <summary>
	/// The plate.
	/// </summary>
	public GameObject Plate;

	/// <summary>
	/// The t mill.
	/// </summary>
	public GameObject TMill;

	/// <summary>
	/// The bar.
	/// </summary>
	public GameObject Bar;

	/// <summary>
	/// The b bell.
	/// </summary>
	public GameObject BBell;

	/// <summary>
	/// The bench.
	/// </summary>
	public GameObject Bench;

	/// <summary>
	/// The l press.
	/// </summary>
	public GameObject LPress;

	/// <summary>
	/// The bed.
	/// </summary>
	public GameObject Bed;

	/// <summary>
	/// The gym assets.
	/// </summary>
	internal
	GameObject gymAssets;

	/// <summary>
	/// The anim clip to be played.
	/// </summary>
	private AnimationClip animClipToBePlayed;

	/// <summary>
	/// The main character.
	/// </summary>
	[SerializeField]
	internal
	GameObject mainCharacter;

	/// <summary>
	/// The barbell trasform.
	/// </summary>
	public	Transform barbellTransform;

	/// <summary>
	/// The left hand position of character.
	/// </summary>
	public	Transform leftHandPos;

	/// <summary>
	/// The right hand position of character.
	/// </summary>
	public Transform rightHandPos;

	/// <summary>
	/// The feet Transform of character.
	/// </summary>
	public Transform feet;

	/// <summary>
	/// The skin mesh.
	/// </summary>
	public SkinnedMeshRenderer skinMesh;

	/// <summary>
	/// The name of anim to be played.
	/// </summary>
	private string animName;

	/// <summary>
	/// The repetitions.
	/// </summary>
	private int repetitions;

	/// <summary>
	/// The current hair.
	/// </summary>
	private GameObject currentHair;

	/// <summary>
	/// The neck.
	/// </summary>
	private GameObject neck;

	/// <summary>
	/// The actual weight.
	/// </summary>
	internal
	float actualWeight;

	/// <summary>
	/// The max weight to be checked upon with the
	/// weight of the object
	/// </summary>
	internal
	float maxWeight;

	/// <summary>
	/// First point to be checked
	/// </summary>
	private float point1;

	/// <summary>
	/// The point2 to be checked.
	/// </summary>
	private float point2;

	/// <summary>
	/// The point3 to be checked.
	/// </summary>
	private float point3;

	/// <summary>
	/// The gym asset rotation.
	/// </summary>
	internal
	Transform gymAssetRotation;

	/// <summary>
	/// The character rotation, rotation is done
	/// so that charcter faces the right direction
	/// when an animation is being performed
	/// </summary>
	private CharacterRotation characterRotation;

	public enum CharacterRotation
	{
		/// <summary>
		/// The straight rotation is required
		/// for the animations where character is in standing position
		/// eg: dumbbell press, bench press, deadlift etc
		/// </summary>
		Straight,
		/// <summary>
		/// The Backward rotation turns the character
		/// so that it faces away from the view
		/// </summary>
		Backward,
		/// <summary>
		/// The Profile rotation is required
		/// for animations on which side profile is to be viewed
		/// eg: Abcrunch
		/// </summary>
		Profile,
		/// <summary>
		/// The angled rotation is reduired for animations where character is lying down on
		/// the bench
		/// </summary>
		Angled}

	;

	/// <summary>
	/// sets animations to be played.
	/// </summary>
	/// <param name="repetitionCount">Number of repetitions.</param>
	/// <param name="name">Name of animation to be played.</param>
	public void	SetAnimation	(int repetitionCount,	string name)	{

		this.repetitions = repetitionCount;

		animName = GameManager.instance.AnimName;

		// AnimationToBePlayed needs repetitions and animName to be set first. The Example
		// coroutine reads repetitions when it runs.
		AnimationToBePlayed ();



	}

	// Use this for initialization
	void Awake () {

		// Send a request to get user info so that his avatar details are stored
		// in UserInfoDetailC in the form of bod parts and accessories
		WebServiceManager.instance.CallUserInfoDetail();

	}//Method Awake ends here

	/// <summary>
	/// Start this instance and initialize 
	/// variables required
	/// </summary>
	void Start () {

		// Every reference is taken from CharacterManager at Start, which replaces any values
		// assigned in the Inspector.
		mainCharacter = CharacterManager.instance.character;
		gymAssets = CharacterManager.instance.gymEquipment;
		DBellL = CharacterManager.instance.DBellL;
		DBellR = CharacterManager.instance.DBellR;
		TMill = CharacterManager.instance.TMill;
		Bar = CharacterManager.instance.Bar;
		BBell = CharacterManager.instance.BBell;
		Bench = CharacterManager.instance.Bench;
		LPress = CharacterManager.instance.LPress;
		Plate = CharacterManager.instance.Plate;
		Bed = CharacterManager.instance.Bed;

		skinMesh = CharacterManager.instance.skinMeshRenderer;
		barbellTransform = CharacterManager.instance.barbellTransform;
		feet = CharacterManager.instance.feet;

		rightHandPos = CharacterManager.instance.rightHandPos;
		leftHandPos = CharacterManager.instance.leftHandPos;

		// All equipment starts hidden. Each exercise then activates only the pieces it uses. Bed
		// is part of this call but is left out of the deactivations done after an animation
		// finishes.
		GameManager.instance.Deactivate (DBellL,
		                                 DBellR,
		                                 Plate,
		                                 TMill,
		                                 Bar,
		                                 BBell,
		                                 Bench,
		                                 LPress,
		                                 Bed);

	}//Method Start ends here

	/// <summary>
	/// This method checks the weight of the object being used
	/// and activates the matching number of its child objects.
	/// The heavier the weight compared to the max weight,
	/// the more child objects are visible.
	/// </summary>
	internal	void	WeightManager(){

		int lastChildIndex = 0;

		// The weight string is parsed on every call. A non-numeric value makes float.Parse throw
		// before any equipment is changed.
		actualWeight = 	float.Parse (GameManager.instance.checkUserPotential.weight);

		// The dumbbell branch is checked before the barbell and plate branches. When dumbbells and
		// a barbell are both active, only the dumbbells get sized.
		if(DBellR.activeSelf || DBellL.activeSelf){

			// The dumbbell range is split into thirds and rounded up. maxWeight 10 gives point1 =
			// 4 and point2 = 8. When maxWeight is 0 both points are 0, so any positive weight
			// falls into the full set.
			point1 = Mathf.Ceil (maxWeight	/	3);
			point2 = 2	*	point1;

			// Both dumbbells are indexed by the left one's childCount. The right dumbbell needs at
			// least as many children as the left.
			for (int i = 0; i < DBellL.transform.childCount; i++) {

				DBellL.transform.GetChild(i).gameObject.SetActive(false);
				DBellR.transform.GetChild(i).gameObject.SetActive(false);

			}

			if (actualWeight <= point1) {

				lastChildIndex = 0;

				// The loop runs up to and including lastChildIndex, so it shows one child for the first
				// band and two for the second. The dumbbells need at least two children for this
				// to work.
				for (int i = 0; i <= lastChildIndex; i++) {
					
					DBellL.transform.GetChild(i).gameObject.SetActive(true);
					DBellR.transform.GetChild(i).gameObject.SetActive(true);

					
				}

			}else if(actualWeight > point1	&&	actualWeight <= point2){

				lastChildIndex = 1;

				for (int i = 0; i <= lastChildIndex; i++) {
					
					DBellL.transform.GetChild(i).gameObject.SetActive(true);
					DBellR.transform.GetChild(i).gameObject.SetActive(true);
					
				}

			}else {

				for (int i = 0; i < DBellL.transform.childCount; i++) {
					
					DBellL.transform.GetChild(i).gameObject.SetActive(true);
					DBellR.transform.GetChild(i).gameObject.SetActive(true);
					
				}

			}

		}else if(BBell.activeSelf){

			// Barbell and plate weights are split into quarters rounded up. maxWeight 100 gives
			// bands of 25, 50 and 75, which show 1, 2, 3 or all children.
			point1 = Mathf.Ceil (maxWeight	/	4);
			point2 = 2	*	point1;
			point3 = 3	*	point1;

			for (int i = 0; i < BBell.transform.childCount; i++) {
				
				BBell.transform.GetChild(i).gameObject.SetActive(false);
				
			}

			if (actualWeight <= point1) {

				lastChildIndex = 0;

				for (int i = 0; i <= lastChildIndex; i++) {
					
					BBell.transform.GetChild(i).gameObject.SetActive(true);
					
					
				}

			}else if(actualWeight > point1	&&	actualWeight <= point2){

				lastChildIndex = 1;

				for (int i = 0; i <= lastChildIndex; i++) {
					
					BBell.transform.GetChild(i).gameObject.SetActive(true);
					
				}

			}else if(actualWeight > point2	&&	actualWeight <= point3){

				lastChildIndex = 2;

				for (int i = 0; i <= lastChildIndex; i++) {
					
					BBell.transform.GetChild(i).gameObject.SetActive(true);
					
				}

			}else {

				for (int i = 0; i < BBell.transform.childCount; i++) {
					
					BBell.transform.GetChild(i).gameObject.SetActive(true);
					
				}
				
			}

		}else if(Plate.activeSelf){


			// This uses the same quarter banding as the barbell. The plate needs at least three
			// children for the third band.
			point1 = Mathf.Ceil (maxWeight	/	4);
			point2 = 2	*	point1;
			point3 = 3	*	point1;

			for (int i = 0; i < Plate.transform.childCount; i++) {
				
				Plate.transform.GetChild(i).gameObject.SetActive(false);
				
			}

			if (actualWeight <= point1) {

				lastChildIndex = 0;

				for (int i = 0; i <= lastChildIndex; i++) {
					
					Plate.transform.GetChild(i).gameObject.SetActive(true);
					
				}

			}else if(actualWeight > point1	&&	actualWeight <= point2){

				lastChildIndex = 1;

				for (int i = 0; i <= lastChildIndex; i++) {
					
					Plate.transform.GetChild(i).gameObject.SetActive(true);
					
					
				}

			}else if(actualWeight > point2	&&	actualWeight <= point3){

				lastChildIndex = 2;

				for (int i = 0; i <= lastChildIndex; i++) {
					
					Plate.transform.GetChild(i).gameObject.SetActive(true);
					
					
				}

			}else {

				for (int i = 0; i < Plate.transform.childCount; i++) {

					Plate.transform.GetChild(i).gameObject.SetActive(true);

				}

			}
		}

	}//Method WeightManager ends here

	/// <summary>
	/// The last rotation set by HandleEnumValue is remembered here. ResetCharacterAfterAnimation
	/// reads it to choose which side's objects to show.
	/// </summary>
	public CharacterRotation CharacterRotationProp {

		get{ return characterRotation;}
		set{ characterRotation	=	value;}
		}

	/// <summary>
	/// The character and the gym equipment get the same absolute yaw about world up, so the
	/// equipment stays lined up with the avatar. Straight turns them 180 degrees, Backward 0,
	/// Profile 90 and Angled -150.
	/// </summary>
	public	void	HandleEnumValue(CharacterRotation rotation){

		switch(rotation){

		case CharacterRotation.Straight:
			CharacterRotationProp	=	CharacterRotation.Straight;

			mainCharacter.transform.rotation	=	Quaternion.AngleAxis(180,
			                                                     Vector3.up);
			gymAssets.transform.rotation	=	Quaternion.AngleAxis(180,
			                                                    Vector3.up);

			break;

		case CharacterRotation.Backward:
			CharacterRotationProp	=	CharacterRotation.Backward;

			mainCharacter.transform.rotation	=	Quaternion.AngleAxis(0,
			                                                     Vector3.up);
			gymAssets.transform.rotation	=	Quaternion.AngleAxis(0,
			                                                    Vector3.up);
			
			break;

		case CharacterRotation.Profile:
			CharacterRotationProp	=	CharacterRotation.Profile;

			mainCharacter.transform.rotation	=	Quaternion.AngleAxis(90,
			                                                     Vector3.up);
			gymAssets.transform.rotation	=	Quaternion.AngleAxis(90,
			                                                    Vector3.up);
			break;

		case CharacterRotation.Angled:
			CharacterRotationProp	=	CharacterRotation.Angled;

			mainCharacter.transform.rotation	=	Quaternion.AngleAxis(-150,
			                                                     Vector3.up);
			gymAssets.transform.rotation	=	Quaternion.AngleAxis(-150,
			                                                    Vector3.up);
			
			break;

		}//switch ends here

	}//method HandleEnumvalue ends here

	/// <summary>
	/// Switch case is used to play an animation corresponding to the name of animation.
	/// All gym assets are initially deactivated only required assets are activated here
	/// to be used within the corresponding animation
	/// </summary>
	public	void	AnimationToBePlayed	()
	{

		// The train state goes to animation before the screen effects are applied. StateEffects
		// may read that state.
		GameManager.instance.trainState = GameManager.TrainState.animation;

		MainScriptReference.instance.trainScreenHandler.StateEffects ();

		// Equipment left over from a previous exercise is hidden before the new set is activated.
		GameManager.instance.Deactivate (DBellL,
		                                 DBellR,
		                                 Plate,
		                                 TMill,
		                                 Bar,
		                                 BBell,
		                                 Bench,
		                                 LPress,
		                                 Bed);

		// An animName with no matching case does nothing beyond setting the state and hiding the
		// equipment. In that case no coroutine runs, so the state never goes back to selection.
		switch (animName) {

		case "dumbbellfly":

			HandleEnumValue(CharacterRotation.Straight);

			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("DBellFLY");

			GameManager.instance.Activate (Bench,
			                               DBellL,
			                               DBellR);

			// WeightManager must run after Activate, because it picks which equipment to size from
			// activeSelf.
			WeightManager ();

			// Blend shape weight 100 closes the hand into a fist to grip the equipment.
			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);

			// Each dumbbell is reparented to a hand so it follows the animation. The local offset
			// then places it in the grip.
			DBellR.transform.parent = rightHandPos;
			DBellR.transform.localPosition = Vector3.zero;

			DBellL.transform.parent = leftHandPos;
			DBellL.transform.localPosition = Vector3.zero;
			
			PlayAnimation();

			break;

		case "dumbbellpress":

			HandleEnumValue(CharacterRotation.Straight);

			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("DBellPRESS");

			GameManager.instance.Activate (Bench,
			                               DBellL,
			                               DBellR);


			WeightManager ();

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);

			DBellR.transform.parent = rightHandPos;
			DBellR.transform.localPosition = new Vector3 (-0.025f,
			                                              0.011f,
			                                              -0.024f);

			DBellL.transform.parent = leftHandPos;
			DBellL.transform.localPosition = new Vector3 (0.033f,
			                                              -0.017f,
			                                              -0.025f);
			
			PlayAnimation();

			break;

		case "benchpress":

			HandleEnumValue(CharacterRotation.Straight);

			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("BenchPRESS");

			GameManager.instance.Activate (Bench,
			                               BBell);

			WeightManager ();

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);

			BBell.transform.parent = barbellTransform;
			
				BBell.transform.localPosition = new Vector3 (-0.01f,
				                                          -0.01f,
				                                          0);

				BBell.transform.localRotation = Quaternion.Euler (-11,
				                                               -0.5f,
				                                               60);

			PlayAnimation();
			
			break;

		case "barbelllunges":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("BBellLUNGE");

			GameManager.instance.Activate (BBell);

			WeightManager ();

			BBell.transform.parent = barbellTransform;

			BBell.transform.localPosition = new Vector3 (0,
			                                             0,
			                                             0);

			BBell.transform.localRotation = Quaternion.Euler (-10,
			                                                  8,
			                                                  0);

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);
			
			PlayAnimation();
			
			break;

		case "dumbbellcurl":

			HandleEnumValue(CharacterRotation.Straight);
			
			// This case plays the BBellCURL clip while it shows dumbbells, not a barbell.
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().GetClip("BBellCURL");

			GameManager.instance.Activate (Bench,
			                               DBellL,
			                               DBellR);

			WeightManager ();

			DBellR.transform.parent = rightHandPos;

			DBellR.transform.localPosition = new Vector3	(-0.032f,
			                                             0.005f,
			                                             -0.025f);

			DBellL.transform.parent = leftHandPos;

			DBellL.transform.localPosition = new Vector3	(0.024f,
			                                             -0.013f,
			                                             -0.039f);

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);
			
			PlayAnimation();
			
			break;

		case "calfraise":
			
			HandleEnumValue(CharacterRotation.Angled);

			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("CalfRAISE");

			GameManager.instance.Activate (LPress,
			                               Plate);

			WeightManager ();

			Plate.transform.parent = feet;

			Plate.transform.localPosition = new Vector3(0,
			                                            -0.15f,
			                                            -1);

			Plate.transform.localEulerAngles = new Vector3	(0,
			                                                0,
			                                                0);

			PlayAnimation();
			
			break;

		case "deadlift":
			
			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("DeadLIFT");

			GameManager.instance.Activate (BBell);

			WeightManager ();

			BBell.transform.parent = barbellTransform;

			// Both gender branches set the same position and rotation.
			if(UserInfoDetailC.user_gender	==	"M"){

			BBell.transform.localPosition = new Vector3	(0,
			                                             	0,
			                                             	-0.15f);

			BBell.transform.localRotation = Quaternion.Euler(-7.8f,
			                                                 5.4f,
			                                                 -16);

			}else{

				BBell.transform.localPosition = new Vector3	(0,
				                                             0,
				                                             -0.15f);
				
				BBell.transform.localRotation = Quaternion.Euler(-7.8f,
				                                                 5.4f,
				                                                 -16);

			}

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);
			
			PlayAnimation();
			
			break;

		case "legpress":

			HandleEnumValue(CharacterRotation.Angled);

			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("LegPRESS");
			
			// Here playback starts before the equipment is activated and placed. The coroutine
			// only begins on its first frame, so this order is not a problem.
			PlayAnimation();

			GameManager.instance.Activate (LPress,
			                               Plate);

			WeightManager ();

			Plate.transform.parent = feet;

			Plate.transform.localPosition = new Vector3(0,
			                                            0,
			                                            -1.25f);
			
			Plate.transform.localEulerAngles = new Vector3	(0,
			                                                0,
			                                                0);
			
			break;

		case "hanginglegraise":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("HangLegRAISE");

			GameManager.instance.Activate (Bar);

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);
			
			PlayAnimation();

			break;

		case "barbellcurl":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("BBellCURL");

			GameManager.instance.Activate (Bench,
			                               BBell);

			WeightManager ();

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);
			
			BBell.transform.parent = barbellTransform;

			BBell.transform.localPosition = new Vector3	(-0.025f,
			                                             0,
			                                             0);

			BBell.transform.localRotation = Quaternion.Euler(-11,
			                                                 -1.5f,
			                                                 80);
			
			PlayAnimation();
			
			break;

		// No equipment is activated here, and the fist blend shape is left unchanged.
		case "freesquat":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("FreeSQUAT");
			
			PlayAnimation();

			break;

		case "pullup":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("PullUP");
			
			GameManager.instance.Activate (Bar);

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);
			
			PlayAnimation();

			break;

		case "overheadextension":

			HandleEnumValue(CharacterRotation.Angled);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("OHeadEXT");
			
			// Only the right dumbbell is shown. WeightManager still sizes the left one with it
			// because they share the childCount loop.
			GameManager.instance.Activate (DBellR,
			                               Bench);

			WeightManager ();

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);

			DBellR.transform.parent = rightHandPos;

			DBellR.transform.localPosition = new Vector3	(0f,
			                                            0,
			                                            0);
			
			PlayAnimation();

			break;


		case "barbellbentoverrow":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("BBellROW");
			
			GameManager.instance.Activate (BBell);

			WeightManager ();

			BBell.transform.parent = barbellTransform;

			// The barbell offset depends on gender, while the rotation is the same for both.
			if(UserInfoDetailC.user_gender	==	"M"){
			
				BBell.transform.localPosition = new Vector3	(0,
			                                             	0,
			                                             	-0.6f);

			}else{

				BBell.transform.localPosition = new Vector3	(-0.025f,
				                                             0,
				                                             0);
				
			}

			BBell.transform.localRotation = Quaternion.Euler(-10,
			                                                 -1.8f,
			                                                 80);

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 100);
			
			PlayAnimation();

			break;

		case "run":

			HandleEnumValue(CharacterRotation.Angled);
			
			GameManager.instance.Activate (TMill);

			// A weight of 65 gives a half-closed hand for running, not a full fist.
			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 65);
			
			// The argument is the speed multiplier for the RunLOOP clip: 0.8 for jog, 1.1 for run
			// and 1.5 for sprint.
			StartCoroutine(PlayRunAnimation(1.1f));
			
			break;

		case "jog":

			HandleEnumValue(CharacterRotation.Angled);
			
			GameManager.instance.Activate (TMill);

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 65);
			
			StartCoroutine(PlayRunAnimation(0.8f));
			
			break;

		case "sprint":

			HandleEnumValue(CharacterRotation.Angled);
			
			GameManager.instance.Activate (TMill);

			skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 65);
			
			StartCoroutine(PlayRunAnimation(1.5f));
			
			break;

		case "abcrunch":

			HandleEnumValue(CharacterRotation.Profile);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("AbCRUNCH");

			PlayAnimation();
			
			break;

		case "diamondpushup":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("DiaPushUP");
			
			PlayAnimation();

			break;
		case "pushup":

			HandleEnumValue(CharacterRotation.Straight);
			
			animClipToBePlayed = mainCharacter.GetComponent<Animation>().
				GetClip("PushUP");
			
			PlayAnimation();

			break;


		}//switch ends here
	
	}//Method AnimationToBePlayed ends here

	/// <summary>
	/// Play animation
	/// This method just calls a coroutine
	/// </summary>
	public	void	PlayAnimation	(){

		// The coroutine is started by its string name, so renaming Example breaks this call
		// without a compile error.
		this.	StartCoroutine	("Example");

	}//Method PlayAnimation ends here

	/// <summary>
	/// Example coroutine used to play animation N times 
	/// until repetition becomes zero where the gym equipments
	/// are reset, parenting is set to previous parents.
	/// </summary>
	private	IEnumerator	Example	(){

		MainScriptReference.instance.topBottomPanel.SetActive (false);
		// Clearing the default clip stops it from restarting between the queued repetitions.
		mainCharacter.GetComponent<Animation> ().clip = null;
		
		// Each repetition is queued and then waited for by the clip length. When repetitions is 0
		// or less, the loop is skipped and the reset runs at once.
		for (int i = 1; i <= repetitions; i++) {
			
			mainCharacter.GetComponent<Animation> ().PlayQueued (animClipToBePlayed.name);
			
			yield return new WaitForSeconds (animClipToBePlayed.length);
			
		}
		
		if (UserInfoDetailC.user_gender == "M") {
			// The male and female rigs keep their reference bone at different depths in the
			// hierarchy. Resetting it undoes any rotation the clip left on it.
			mainCharacter.transform.GetChild(0).FindChild("M_CHAR_Reference").transform.localRotation =	Quaternion.identity;
		} else {
			mainCharacter.transform.FindChild("F_CHAR_Reference").transform.localRotation = Quaternion.identity;
		}

		MainScriptReference.instance.topBottomPanel.SetActive (true);
		mainCharacter.GetComponent<Animation> ().clip = mainCharacter.GetComponent<Animation> ().GetClip ("IdleLOOP");
		mainCharacter.GetComponent<Animation> ().Play ();
		MainScriptReference.instance.front.ForEach (x => {x.gameObject.SetActive (false);});
		
		GameManager.instance.Deactivate (DBellL,
		                                 DBellR,
		                                 Plate,
		                                 TMill,
		                                 Bar,
		                                 BBell,
		                                 Bench,
		                                 LPress);
		
		// The state goes back to selection before the character reset and the popup.
		GameManager.instance.trainState = GameManager.TrainState.selection;

		skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 0);

		ResetCharacterAfterAnimation ();

		ShowEarnedExperiencePopup ();

	}//method example

	/// <summary>
	/// Plays a queued list of animations one after another.
	/// </summary>
	/// <returns>The anim.</returns>
	/// <param name="clips">Animation clips.</param>
	private	IEnumerator	QueueAnim	(params	AnimationClip[] clips){

		int index	=	0;
		
		MainScriptReference.instance.topBottomPanel.SetActive (false);
		// An empty array throws here when it indexes clips[0].
		mainCharacter.GetComponent<Animation>().clip = clips  [index];
		
		while (index < clips.Length)
		{
			mainCharacter.GetComponent<Animation>().clip = clips[index];
			mainCharacter.GetComponent<Animation>().CrossFadeQueued (clips[index].name);
			mainCharacter.GetComponent<Animation>().Play();
			
			// The wait uses the length of the clip just assigned, so each clip in the queue runs
			// in full before the next one starts.
			yield return new WaitForSeconds(mainCharacter.GetComponent<Animation>().clip.length);
			index++;
		}

		MainScriptReference.instance.topBottomPanel.SetActive (true);
		
		mainCharacter.GetComponent<Animation>().clip = mainCharacter.GetComponent<Animation>().GetClip ("IdleLOOP");
		mainCharacter.GetComponent<Animation>().Play();
		
		MainScriptReference.instance.front.ForEach(x => {x.gameObject.SetActive(false);});
		
		GameManager.instance.Deactivate (DBellL,
		                                 DBellR,
		                                 Plate,
		                                 TMill,
		                                 Bar,
		                                 BBell,
		                                 Bench,
		                                 LPress);
		
		GameManager.instance.trainState = GameManager.TrainState.selection;

		skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 0);

		ResetCharacterAfterAnimation ();

		ShowEarnedExperiencePopup ();

	}//method QueueAnim ends here

	/// <summary>
	/// Plays the run animation.
	/// </summary>
	/// <returns>The run animation.</returns>
	/// <param name="speed">Speed.</param>
	private	IEnumerator	PlayRunAnimation	(float speed){
		
		MainScriptReference.instance.topBottomPanel.SetActive (false);
		
		mainCharacter.GetComponent<Animation>()["RunLOOP"].speed = speed;
		mainCharacter.GetComponent<Animation>().clip = mainCharacter.GetComponent<Animation>().GetClip("RunLOOP");
		mainCharacter.GetComponent<Animation>().Play();
		
		// A run always lasts a fixed 3 seconds, whatever its speed or repetition count.
		yield return new WaitForSeconds(3);

		MainScriptReference.instance.topBottomPanel.SetActive (true);
		
		mainCharacter.GetComponent<Animation>().clip = mainCharacter.GetComponent<Animation>().GetClip("IdleLOOP");
		mainCharacter.GetComponent<Animation>().Play();
		
		MainScriptReference.instance.front.ForEach(x => {x.gameObject.SetActive(false);});
		
		GameManager.instance.Deactivate (DBellL,
		                                 DBellR,
		                                 Plate,
		                                 TMill,
		                                 Bar,
		                                 BBell,
		                                 Bench,
		                                 LPress);
		
		GameManager.instance.trainState = GameManager.TrainState.selection;

		skinMesh.SetBlendShapeWeight (CharBlendIdentifier.instance.Fist, 0);

		ResetCharacterAfterAnimation ();

		ShowEarnedExperiencePopup ();

	}//method PlayRunAnimation ends here

	/// <summary>
	/// Shows the earned experience popup.
	/// </summary>
	private	void	ShowEarnedExperiencePopup	(){

		// The popup shows the experience value as it is when the animation ends.
		WebServiceManager.instance.ShowPopup("Feel The Burn!",UserInfoDetailC.addedExperience	+	" XP Earned!","CLOSE");

	}//method ShowEarnedExperiencePopup ends here

	/// <summary>
	/// Resets the character after animation is performed.
	/// </summary>
	private void	ResetCharacterAfterAnimation	(){

		if(MainScriptReference.instance.rotatorScript != null)
			MainScriptReference.instance.rotatorScript.isEnabled	=	true;

		MainScriptReference.instance.trainScreenHandler.swipeContainer.SetActive (true);

		CharacterManager.instance.ResetCharacterToPreviousTransform ();

		// Only Backward and Straight switch the side objects. After Profile or Angled, the front
		// objects stay hidden as the coroutine left them.
		if(CharacterRotationProp == CharacterRotation.Backward){
		
			MainScriptReference.instance.back.ForEach(x=>	{x.gameObject.SetActive(true);});
			MainScriptReference.instance.front.ForEach (x => {x.gameObject.SetActive (false);});
		
		}else if(CharacterRotationProp == CharacterRotation.Straight){
		
			MainScriptReference.instance.back.ForEach(x=>	{x.gameObject.SetActive(false);});
			MainScriptReference.instance.front.ForEach (x => {x.gameObject.SetActive (true);});
		}

	}//Method ResetCharacterAfterAnimation ends here

}//Class AnimationHandler ends here
