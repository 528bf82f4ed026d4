/*
 * These tests drive a logged-in game session through text commands (press, click, center, wait,
 * drag, tap, gui, add) and check the output lines and the live scene state. Rep, weighted and
 * cardio sets on the Train tab are covered, as are the closing of its popups, energy checks, zoom
 * and swipe turning. Two further tests cover a skin-blending tool that writes a PNG and a script
 * that logs a message. The static helpers read the scene singletons again on each call, so they
 * always see the session that is running at the time.
 */
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class TrainTests
{
	static TrainScreenHandler Train => MainScriptReference.instance.trainScreenHandler;

	static Animation CharacterAnimation => CharacterManager.instance.character.GetComponent<Animation>();

	/// <summary>
	/// Any side name other than "front" picks the back list. Every button in the list must be
	/// active in the hierarchy, so a hidden parent makes the result false.
	/// </summary>
	static bool Shown(string side) => (side == "front" ? MainScriptReference.instance.front : MainScriptReference.instance.back).All(b => b.activeInHierarchy);

	/// <summary>Logs in and opens the Train tab.</summary>
	static Session OnTrain(GameUser user)
	{
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.TrainScreen");
		return game;
	}

	[Fact]
	public void ARepSetPlaysTheClipOncePerRepThenRaisesExperienceAndTheMuscle()
	{
		GameUser user = GameHost.NewUser();
		// Abs is set before login, so the loaded user and the strength label of 13 both start from
		// 96 abs points.
		GameStore.UpdateUser(user.Id, u => u.MusclePoints["abs"] = 96);
		Session game = GameHost.LogIn(user);
		Assert.Equal("13", MainScriptReference.instance.topPanelMover.StrengthLabel.text);
		// Biceps is changed after login but before the tab is pressed, so the checks below show
		// that opening Train loads the muscle data again from the store.
		GameStore.UpdateUser(user.Id, u => u.MusclePoints["biceps"] = 50);
		game.Run("press BottomBarController.TrainScreen");
		// userMuscleDetail: biceps level 2 loads the muscle map "1" and blend weight 4 (male biceps is shape 13).
		Assert.Equal(2, UserInfoDetailC.muscle_level_biceps);
		Assert.Equal("1", NormalMapper.instance.bicep);
		Assert.Equal(4f, CharacterManager.instance.skinMeshRenderer.GetBlendShapeWeight(13));

		Assert.Contains("[label] abcrunch: Ab Crunch", game.Run("click Abs"));
		Assert.Contains("[shown] selectRepPopUp", game.Run("click abcrunch"));
		Assert.Equal("5", Train.exe_id);
		// The rep popup offers 12 counts to choose from.
		Assert.Equal(12, Train.gridRep.transform.childCount);
		game.Run("click 4");
		Assert.Equal(4, Train.repCount);

		game.Run("press TrainScreenHandler.OnTrainPressedRep");
		Assert.True(CharacterAnimation.IsPlaying("AbCRUNCH"));
		// The top and bottom panels stay hidden for as long as the set plays and come back when it
		// ends.
		Assert.False(MainScriptReference.instance.topBottomPanel.activeSelf);
		// The 4-rep set is still playing at 3.3 seconds and has ended by 3.9 seconds, when the
		// alert appears and the idle loop takes over.
		Assert.DoesNotContain("XP Earned", game.Run("wait 3.3"));
		Assert.True(CharacterAnimation.IsPlaying("AbCRUNCH"));
		Assert.Contains("[alert] Feel The Burn!: 8 XP Earned!", game.Run("wait 0.6"));
		Assert.True(CharacterAnimation.IsPlaying("IdleLOOP"));
		Assert.True(MainScriptReference.instance.topBottomPanel.activeSelf);

		// XP goes from 0 to 8 and abs from 96 to 100. The store, the static user detail and the
		// strength label (13 to 15) all see the change, and the abs level reaches 3.
		Assert.Equal(8, user.Experience);
		Assert.Equal(100, user.MusclePoints["abs"]);
		Assert.Equal("8", UserInfoDetailC.experience);
		Assert.Equal(3, UserInfoDetailC.muscle_level_abs);
		Assert.Equal("15", MainScriptReference.instance.topPanelMover.StrengthLabel.text);
	}

	[Fact]
	public void AWeightedSetTakesAHalfStepWeightThenItsRepsAndHoldsTheDumbbellsWhileItPlays()
	{
		GameUser user = GameHost.NewUser();
		Session game = OnTrain(user);
		game.Run("click Biceps");
		string weights = game.Run("click dumbbellcurl");
		Assert.Contains("[shown] selectWeightPopUpW", weights);
		Assert.Contains("[label] 7.5: 7.5", weights);
		Assert.Contains("[label] 30: 30", weights);

		// The half-step weight label must select without throwing, and it sets weightCount to 7.5.
		Assert.DoesNotContain("[exception]", game.Run("click 7.5"));
		Assert.Equal(7.5f, Train.weightCount);
		Assert.Contains("[shown] selectWeightPopUpR", game.Run("press TrainScreenHandler.OnSelectPressedWeight"));
		// After a weight is chosen, the second popup offers 10 rep counts. "center" picks one by
		// centring the scroll instead of clicking.
		Assert.Equal(10, Train.gridWeightRep.transform.childCount);
		game.Run("center 3");
		Assert.Equal(3, Train.repCount);

		game.Run("press TrainScreenHandler.OnTrainPressedWeight");
		CharacterManager cm = CharacterManager.instance;
		Assert.True(CharacterAnimation.IsPlaying("BBellCURL"));
		Assert.True(cm.DBellL.activeSelf && cm.DBellR.activeSelf);
		// The dumbbells are children of the left hand position for the whole set.
		Assert.Equal(cm.leftHandPos, cm.DBellL.transform.parent);
		// 2 XP a rep, and 1 for each 5 of the weight.
		Assert.Contains("[alert] Feel The Burn!: 7 XP Earned!", game.Run("wait 3"));
		// After 3 reps at 7.5 kg, 3 × 2 = 6 XP plus 1 for the whole 5 in 7.5 gives 7. The
		// dumbbells are then hidden, the front buttons come back and one power set is counted.
		Assert.False(cm.DBellL.activeSelf || cm.DBellR.activeSelf);
		Assert.True(Shown("front"));
		Assert.Equal(1, user.PowerCount);
	}

	[Fact]
	public void NoRepsOrAWeightUnderTheFirstStepBuildEmptyScrollsWithCountsOfZero()
	{
		OnTrain(GameHost.NewUser());
		// A potential of no reps and 4 kg, under the dumbbell curl's first weight of 5.
		GameManager.instance.checkUserPotential = new GameManager.CheckUserPotential("1", "15", "0", "4");
		GameManager.instance.AnimName = "dumbbellcurl";
		// No weight step is at or below the potential's 4, so the weight scroll sets weightCount
		// to zero.
		Train.ScrollWeightsToBeDisplayed();
		Assert.Equal(0f, Train.weightCount);
		// A potential of zero reps leaves the rep scroll with a count of zero.
		Train.ShowNonWeightedScroll();
		Assert.Equal(0, Train.repCount);
	}

	[Fact]
	public void ACardioSetRunsAtTheCentredSpeedAndTheNextMuscleStillListsItsExercises()
	{
		GameUser user = GameHost.NewUser();
		Session game = OnTrain(user);
		var sent = new List<string>();
		// Only the forms that contain addUserZymInfo are captured, one for each finished set. The
		// hook is cleared in finally, so later tests log nothing.
		WWW.Log = (url, form) => { if (form.Contains("addUserZymInfo")) sent.Add(form); };
		try
		{
			// Train at once, with nothing centred: the shown cardio, run, is played and sent.
			Assert.Contains("[label] run: Run", game.Run("click Quads"));
			Assert.Contains("[shown] cardioPopUp", game.Run("click run"));
			Assert.Equal("train figure_run", Train.muscleGroupSpriteC.spriteName);
			game.Run("press TrainScreenHandler.OnTrainPressedCardio");
			Assert.True(CharacterAnimation.IsPlaying("RunLOOP"));
			Assert.Contains("[alert] Feel The Burn!: 15 XP Earned!", game.Run("wait 3"));
			// Assert.Single checks that the first set sent exactly one record, carrying run's
			// exe_id of 18.
			Assert.Contains("exe_id=18&", Assert.Single(sent));

			// The run leaves the character turned; a swipe brings the front buttons back.
			game.Run("drag 30 0");
			game.Run("click Quads");
			game.Run("click run");
			// Centring jog replaces run as the animation name before training starts.
			game.Run("center jog");
			Assert.Equal("jog", GameManager.instance.AnimName);
			game.Run("press TrainScreenHandler.OnTrainPressedCardio");
			Assert.True(CharacterAnimation.IsPlaying("RunLOOP"));
			// Jog plays the same RunLOOP clip at 0.8 speed and shows the treadmill only while the
			// set runs.
			Assert.Equal(0.8f, CharacterAnimation["RunLOOP"].speed);
			Assert.True(CharacterManager.instance.TMill.activeSelf);
			Assert.Contains("[alert] Feel The Burn!: 15 XP Earned!", game.Run("wait 3"));
			Assert.False(CharacterManager.instance.TMill.activeSelf);
			Assert.Contains("exe_id=19&", sent[1]);
			Assert.Equal(2, user.EnduranceCount);
			// Two cardio sets of 15 XP each give 30 XP and an endurance count of 2.
			Assert.Equal(30, user.Experience);

			// A run after the jog sends run again, and the exercise items left from the last
			// popup must not empty the next muscle's list.
			game.Run("drag 30 0");
			game.Run("click Quads");
			game.Run("click run");
			game.Run("press TrainScreenHandler.OnTrainPressedCardio");
			game.Run("wait 3");
			Assert.Contains("exe_id=18&", sent[2]);
			game.Run("drag 30 0");
			string next = game.Run("click Quads");
			Assert.DoesNotContain("You cannot do this yet", next);
			Assert.Contains("[label] freesquat: Free Squat", next);
			// Quads lists exactly 4 active exercise items, so the items left over from the earlier
			// cardio popup did not hide or replace them.
			Assert.Equal(4, Train.gridExerciseName.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		}
		finally
		{
			WWW.Log = null;
		}
	}

	[Fact]
	public void ExercisesTwoSixAndTwelveShowOnlyFromMuscleLevelSeven()
	{
		GameUser user = GameHost.NewUser();
		// At 300 pecs points Bench Press is listed. Only pecs is raised, so the pull-up stays out
		// of the Upperback list below.
		GameStore.UpdateUser(user.Id, u => u.MusclePoints["pecs"] = 300);
		Session game = OnTrain(user);
		Assert.Contains("[label] benchpress: Bench Press", game.Run("click Pecs"));
		game.Run("press TrainScreenHandler.CloseMe");

		// Upperback is on the back side, so a leftward swipe turns the character before the click.
		game.Run("drag -30 0");
		string back = game.Run("click Upperback");
		Assert.Contains("[label] barbellbentoverrow: Bent-over Row", back);
		Assert.DoesNotContain("pullup", back);
	}

	[Fact]
	public void NotEnoughEnergyShowsThePopupAndTheBodyButtonsWorkAgain()
	{
		GameUser user = GameHost.NewUser();
		// An energy of 2 is too low for a set, so clicking a muscle shows the alert instead of the
		// muscle popup.
		GameStore.UpdateUser(user.Id, u => u.Energy = 2);
		Session game = OnTrain(user);
		Assert.Contains("[alert] Not Enough Energy!: Eat or rest to increase your energy.", game.Run("click Biceps"));
		Assert.False(Train.SelectMusclePopUp.activeSelf);
		// The body buttons must be enabled again after the alert, which the second click relies
		// on.
		Assert.All(MainScriptReference.instance.BodyButtons, b => Assert.True(b.GetComponent<UIButton>().enabled));
		Assert.Contains("Not Enough Energy!", game.Run("click Pecs"));
	}

	[Fact]
	public void EachCloseButtonClosesItsPopupsAndClearsTheScrolls()
	{
		Session game = OnTrain(GameHost.NewUser());
		TrainScreenHandler th = Train;
		// After each close, all five popups are hidden, the anchor and swipe container are shown,
		// and the four grids have no children left.
		System.Action closed = () => {
			Assert.False(th.SelectMusclePopUp.activeSelf || th.selectRepPopUp.activeSelf || th.selectWeightPopUpW.activeSelf
				|| th.selectWeightPopUpR.activeSelf || th.cardioPopUp.activeSelf);
			Assert.True(MainScriptReference.instance.Anchor.activeSelf && th.swipeContainer.activeSelf);
			Assert.Equal(0, th.gridExerciseName.transform.childCount + th.gridRep.transform.childCount
				+ th.gridWeight.transform.childCount + th.gridWeightRep.transform.childCount);
		};

		game.Run("click Pecs");
		game.Run("press TrainScreenHandler.CloseMe");
		closed();
		game.Run("click Pecs");
		game.Run("click pushup");
		game.Run("press TrainScreenHandler.CloseMe");
		closed();
		game.Run("click Pecs");
		game.Run("click dumbbellfly");
		// Each popup has its own close method, and each path ends in the same closed state.
		game.Run("press TrainScreenHandler.CloseMeWeightW");
		closed();
		game.Run("click Pecs");
		game.Run("click dumbbellfly");
		game.Run("press TrainScreenHandler.OnSelectPressedWeight");
		game.Run("press TrainScreenHandler.CloseMeWeightR");
		closed();
		game.Run("click Quads");
		game.Run("click run");
		game.Run("press TrainScreenHandler.CloseMeCardio");
		closed();
	}

	[Fact]
	public void ZoomClosesInOnThePressedMuscleTurnsTheCharacterAndADoubleTapResets()
	{
		Session game = GameHost.LogIn(GameHost.NewUser());
		MainScriptReference refs = MainScriptReference.instance;
		Transform character = CharacterManager.instance.character.transform;
		Vector3 start = character.position;

		string zoom = game.Run("press PinchZoom.ZoomEyeBtnPressed");
		// The eye button swaps the panels for the zoom back button.
		Assert.Contains("[shown] zoomBackBtn", zoom);
		Assert.Contains("[hidden] topBottomPanel", zoom);
		game.Run("click Biceps");
		game.Run("wait 2");
		// After 2 seconds the camera has zoomed in to 0.2 on the pressed muscle, the character has
		// moved to x 75, and the zoom button is hidden.
		Assert.Equal(0.2f, refs.zoomCam.orthographicSize, 3);
		Assert.Equal(75f, character.localPosition.x, 1);
		Assert.False(refs.pinchZoom.zoomBtn.activeSelf);

		// A double tap brings the camera back to size 1, the character to its start position and
		// the zoom button into view.
		Assert.Contains("[shown] zoomBtn", game.Run("tap 2"));
		Assert.Equal(1f, refs.zoomCam.orthographicSize);
		Assert.Equal(start, character.position);
		game.Run("press PinchZoom.BackBtnPressed");
		// The back button turns the character to 0 degrees and shows only the back buttons; the
		// front button turns it to 180.
		Assert.Equal(0f, character.eulerAngles.y, 1);
		Assert.True(Shown("back") && !refs.front.Any(b => b.activeSelf));
		game.Run("press PinchZoom.FrontBtnPressed");
		Assert.Equal(180f, character.eulerAngles.y, 1);
		Assert.True(Shown("front"));

		string leave = game.Run("press PinchZoom.ZoomEyeBtnPressed");
		Assert.Contains("[shown] topBottomPanel", leave);
		Assert.Contains("[hidden] zoomBackBtn", leave);
		// Pressing the eye button a second time leaves zoom and shows the home screen's
		// achievement button again.
		Assert.True(refs.homeScreenHandler.achievementBtn.activeSelf);
	}

	[Fact]
	public void ASwipeOverTwentyPixelsTurnsTheCharacterOnHomeAndTrainButNotDuringASet()
	{
		Session game = GameHost.LogIn(GameHost.NewUser());
		Transform character = CharacterManager.instance.character.transform;
		// A 15 pixel drag is under the threshold, so nothing turns.
		game.Run("drag -15 0");
		Assert.True(Shown("front"));
		game.Run("drag -30 0");
		Assert.True(Shown("back") && !Shown("front"));
		Assert.Equal(0f, character.eulerAngles.y, 1);
		game.Run("drag 30 0");
		Assert.True(Shown("front") && !Shown("back"));
		Assert.Equal(180f, character.eulerAngles.y, 1);

		game.Run("press BottomBarController.TrainScreen");
		// On the Train tab a 25 pixel drag is enough to turn to the back.
		game.Run("drag -25 0");
		Assert.True(Shown("back"));
		game.Run("drag 25 0");
		game.Run("click Abs");
		game.Run("click abcrunch");
		game.Run("press TrainScreenHandler.OnTrainPressedRep");
		// While a set plays, the swipe leaves the character at 90 degrees and the back buttons
		// stay hidden.
		game.Run("drag -30 0");
		Assert.Equal(90f, character.eulerAngles.y, 1);
		Assert.False(Shown("back"));
	}

	[Fact]
	public void ReadWriteSeedsTheSkinFromStreamingAssetsThenWritesTheBlendedAndTheResetSkin()
	{
		Session game = GameHost.Start();
		string skin = Path.Combine(Application.persistentDataPath, "CharacterSkin.png");
		// Adding the tool copies the skin from streaming assets to the persistent path byte for
		// byte.
		game.Run("add ReadWrite");
		Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "CharacterSkin.png")), File.ReadAllBytes(skin));
		ReadWrite tool = UnityEngine.Object.FindObjectOfType<ReadWrite>();

		game.Run("gui Vest");
		Assert.Equal("Char_M_Vest", tool.overlappingTexture.name);
		// The placeholder art is blank: paint the vest opaque red on the bottom row.
		Color32[] vest = tool.overlappingTexture.GetPixels32();
		// GetPixels32 starts at the bottom-left corner, so the first width entries make up the
		// bottom row.
		for (int i = 0; i < tool.overlappingTexture.width; i++) vest[i] = new Color32(255, 0, 0, 255);
		// and half-transparent red at the start of the second row, which blends half way.
		vest[tool.overlappingTexture.width] = new Color32(255, 0, 0, 128);
		tool.overlappingTexture.SetPixels32(vest);
		// The base pixel under the half-transparent one is read before combining, to work out the
		// expected blend.
		Color32 under = tool.baseTexture.GetPixels32()[tool.baseTexture.width];
		game.Run("gui Combine");
		// The 2×2 size is only a start, because LoadImage resizes the texture to fit the PNG.
		Texture2D written = new Texture2D(2, 2);
		written.LoadImage(File.ReadAllBytes(skin));
		Assert.Equal(new Color32(255, 0, 0, 255), written.GetPixels32()[0]);
		// At alpha 128 the red channel moves about half way to 255. For example, a base r of 100
		// gives 100 + 77 = 177, and the range of ±2 allows for rounding.
		Assert.InRange(written.GetPixels32()[written.width].r, under.r + (255 - under.r) / 2 - 2, under.r + (255 - under.r) / 2 + 2);
		// Row 10 is left blank in the vest, so the written skin keeps the base pixel there.
		Assert.Equal(tool.baseTexture.GetPixels32()[written.width * 10], written.GetPixels32()[written.width * 10]);

		game.Run("gui Apply");
		Assert.Equal(new Color32(255, 0, 0, 255), ((Texture2D)tool.charRenderer.sharedMaterial.mainTexture).GetPixels32()[0]);

		// The backup is filled with blue so the reset skin can be told apart from both the base
		// and the blend.
		Color32[] backup = Enumerable.Repeat(new Color32(0, 0, 255, 255), tool.superBackup.width * tool.superBackup.height).ToArray();
		tool.superBackup.SetPixels32(backup);
		game.Run("gui Reset");
		written.LoadImage(File.ReadAllBytes(skin));
		Assert.Equal(backup[0], written.GetPixels32()[0]);
	}

	[Fact]
	public void PushScriptSendLogsThatTheEventWasCalled()
	{
		Session game = GameHost.Start();
		// Logs are normally silenced, so they are turned on here for the log line to appear, and
		// silenced again in finally.
		Debug.Quiet = false;
		try {
			game.Run("add PushScript");
			Assert.Contains("[log] Event was called", game.Run("gui Send"));
		} finally {
			Debug.Quiet = true;
		}
	}
}
