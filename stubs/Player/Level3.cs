// Stand-in for the Unity player's scene 3 (the main game): screens, overlays, character prefabs and equipment.
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] clips = ("IdleLookAROUND IdleLOOP IdlePOSE IdleSCRATCH RestSTART DBellFLY DBellPRESS BenchPRESS BBellLUNGE "
		+ "BBellCURL CalfRAISE DeadLIFT LegPRESS HangLegRAISE FreeSQUAT PullUP OHeadEXT BBellROW RunLOOP AbCRUNCH DiaPushUP PushUP").Split(' ');

	/// <summary>A blank character prefab: the 22 clips, RotatorScript, the rig, Body, the bones and three faces.</summary>
	static GameObject Character(string name, bool male)
	{
		GameObject c = Go(name, Prefabs, typeof(Animation), typeof(RotatorScript));
		Animation anim = Get<Animation>(c);
		// Each clip is created new with only its name, so it holds no curves and playing it moves
		// nothing on the character.
		foreach (string n in clips) anim.AddClip(new AnimationClip { name = n }, n);
		anim.clip = anim.GetClip("IdleLOOP");
		GameObject bones = male ? Go("M_CHAR_Reference", Go("M_Rig", c)) : Go("F_CHAR_Reference", c);
		// Unity's Material has no parameterless constructor and needs a Shader or another
		// Material, but this stub builds the body's material without either.
		Get<SkinnedMeshRenderer>(Go("Body", c, typeof(SkinnedMeshRenderer))).material = new Material();
		foreach (string n in "BarbellPos Feet RightHandPos LeftHandPos".Split(' ')) Go(n, bones);
		for (int i = 1; i <= 3; i++) Go("Head" + i, bones).SetActive(false);
		return c;
	}

	static void Level3()
	{
		Prefabs = Go("Prefabs", null);
		// Unity prefabs are assets kept outside any scene, but here they are children of a scene
		// object that is kept inactive.
		Prefabs.SetActive(false);
		GameObject item = Go("gridItem", Prefabs, typeof(UIButton), typeof(UIDragScrollView));
		Go("Label", item, typeof(UILabel));
		Add(item, "ExerciseBtnScript");
		// RepBtnScript reads the label of child 0.
		GameObject itemRep = Go("gridItemRep", Prefabs, typeof(UIButton), typeof(UIDragScrollView), typeof(RepBtnScript));
		Go("Label", itemRep, typeof(UILabel));

		CharacterManager cm = Get<CharacterManager>(Go("CharacterManager", null, typeof(CharacterManager)));
		cm.malePrefab = Character("Male", true);
		cm.femalePrefab = Character("Female", false);
		cm.gymEquipment = Go("gymEquipment", null);
		foreach (string n in "DBellL DBellR TMill Bar BBell Bench LPress Plate Bed".Split(' ')) {
			GameObject e = Go(n, cm.gymEquipment);
			Set(cm, n, e);
			if (n.StartsWith("DBell") || n == "BBell" || n == "Plate")
				for (int i = 1; i <= 3; i++) Go("Weight" + i, e);
		}

		// UI Root: the NGUI camera, the seven screens (Home shown), then the layer-10 overlays PanelManager leaves alone.
		GameObject ui = Go("UI Root", null, typeof(UIRoot));
		GameObject cam = Go("Camera", ui, typeof(Camera), typeof(UICamera));
		Func<string, Type, GameObject> screen = (name, script) => {
			GameObject p = Go(name, ui, typeof(UIPanel), script);
			p.SetActive(name == "HomeScreen");
			return p;
		};
		GameObject home = screen("HomeScreen", typeof(HomeScreenHandler));
		GameObject eat = screen("EatScreen", typeof(EatScreenHandler));
		GameObject train = screen("TrainScreen", typeof(TrainScreenHandler));
		GameObject sleep = screen("SleepScreen", typeof(SleepScreenController));
		GameObject work = screen("WorkScreen", typeof(WorkScreenHandler));
		GameObject shop = screen("ShopScreen", typeof(ShopScreenController));
		GameObject settings = screen("SettingsScreen", typeof(SettingScreenHandler));
		home.AddComponent<PinchZoom>();
		Go("SwipeArea", home).tag = "Scroll";
		Func<string, GameObject> overlay = name => {
			GameObject o = Go(name, ui);
			o.layer = 10;
			return o;
		};
		GameObject bars = overlay("topBottomPanel");
		GameObject top = Go("topPanel", bars, typeof(TopPanelMover));
		GameObject bottom = Go("BottomBar", bars, typeof(BottomBarController));
		overlay("RestoreRevive").AddComponent<RestoreReviveHandler>();
		GameObject fader = overlay("Fader");
		fader.AddComponent<UISprite>();
		fader.SetActive(false);
		GameObject topDown = Go("TopDownCamera", null, typeof(Camera), typeof(UICamera));

		MainScriptReference refs = Get<MainScriptReference>(Go("MainScriptReference", null, typeof(MainScriptReference)));
		refs.uiCam = Get<UICamera>(cam);
		refs.topDownCam = Get<UICamera>(topDown);
		refs.Fader = Get<UISprite>(fader);
		refs.HomeScreen = home;
		refs.TrainScreen = train;
		refs.topBottomPanel = bars;
		Get<TopPanelMover>(top).topPanel = top;
		// The body buttons under the Anchor, split into its Front and Back children.
		refs.Anchor = Go("Anchor", home);
		foreach (string side in new[] { "Front:Abs Biceps Forearms Pecs Quads Shoulders", "Back:Calves Glutes Hamstrings Lowerback Triceps Upperback" }) {
			GameObject s = Go(side.Split(':')[0], refs.Anchor);
			foreach (string n in side.Split(':')[1].Split(' ')) {
				GameObject b = Go(n, s, typeof(UIButton), typeof(BodyButtonAction));
				refs.BodyButtons.Add(b);
				(side.StartsWith("Front") ? refs.front : refs.back).Add(b);
			}
		}
		Toggles.UnionWith(new[] { bars, top, refs.Anchor });
		Go("AnimationHandler", null, typeof(AnimationHandler));
		Go("NormalMapper", null, typeof(NormalMapper));
		Go("PushNotificationHandler", null, typeof(PushNotificationHandler));
		Go("InAppCoinPurchaseScript", null, typeof(InAppCoinPurchaseScript));

		// Eat: the slot buttons carry their timer label as first child; the supplement bar is a scroll bar.
		EatScreenHandler eh = Get<EatScreenHandler>(eat);
		foreach (string n in "M1 M2 M3 S1 S2 S3".Split(' ')) {
			GameObject b = Go(n, eat, typeof(UIButton));
			Go("Label", b, typeof(UILabel));
			Set(eh, n, Get<UIButton>(b));
		}
		eh.SupplementBar = Hidden(Go("SupplementBar", eat, typeof(UIScrollBar)));

		// Train: each popup holds a scroll view holding a grid; the weight view's name is what RepBtnScript tests.
		TrainScreenHandler th = Get<TrainScreenHandler>(train);
		th.gridItem = item;
		th.gridItemRep = itemRep;
		th.swipeContainer = Go("swipeContainer", train);
		th.swipeContainer.tag = "Scroll";
		Toggles.Add(th.swipeContainer);
		Func<string, string, string, UIScrollView> scroll = (popup, view, grid) => {
			GameObject p = Hidden(Go(popup, train));
			Set(th, popup, p);
			GameObject v = Go(view, p, typeof(UIScrollView));
			Set(th, grid, Go(grid, v, typeof(UIGrid)));
			return Get<UIScrollView>(v);
		};
		scroll("SelectMusclePopUp", "ExerciseScroll", "gridExerciseName");
		th.NW_repScroll = scroll("selectRepPopUp", "NW_repScroll", "gridRep");
		th.W_weightScroll = scroll("selectWeightPopUpW", "Weight Scroll View", "gridWeight");
		th.W_repScroll = scroll("selectWeightPopUpR", "W_repScroll", "gridWeightRep");
		th.cardioScroll = scroll("cardioPopUp", "cardioScroll", "gridCardio");
		th.gridCardio.AddComponent<UICenterOnChild>();
		foreach (string n in "run jog sprint".Split(' ')) Label(Go(n, th.gridCardio), "Label", char.ToUpper(n[0]) + n.Substring(1));

		SettingScreenHandler sh = Get<SettingScreenHandler>(settings);
		WireAll();
		sh.soundToggle.value = sh.musicToggle.value = true;
		// The scene's own BaseManager copy: its Awake sets the two toggles from "Sound" and "Music", then it destroys itself.
		Go("BaseManager", null, typeof(BaseManager));
		// The texts the scene's labels are saved with.
		Get<SleepScreenController>(sleep).sleepBtnLbl.text = "Sleep";
		Get<SleepScreenController>(sleep).sleepTimer.text = Get<WorkScreenHandler>(work).timerLabel.text = "00:00";
		Get<WorkScreenHandler>(work).workLabel.text = "Go To Work";

		HomeScreenHandler hh = Get<HomeScreenHandler>(home);
		foreach (string n in ("RookieChild AmateurChild ProChild MasterChild WarriorChild NoSkipChild UltimateChild SupplementChild "
			+ "MealChefChild SnackChefChild GearedUpChild FoodLoveChild TrainChild MoneyChild").Split(' ')) {
			GameObject a = Go(n, hh.scrollViewAch.gameObject, typeof(UIWidget));
			Go("Toggle", a, typeof(UIToggle));
			hh.achievementListItems.Add(a);
		}
		Lay(hh, "-: ShowPopUp(myAccPopUp)@accountBtn ShowPopUp(achievementPopup)@achievementBtn; myAccPopUp: scrollViewMyAcc scrollBarMyAcc "
			+ "nameLabel emailLabel expLabel pecsLabel absLabel forearmsLabel quadsLabel tricepsLabel shouldersLabel bicepsLabel ubLabel lbLabel "
			+ "calvesLabel glutesLabel hamstringsLabel favSetTypeLabel hungerLabel energyLabel HidePopUp(myAccPopUp)@CloseAccount; "
			+ "achievementPopup: scrollViewAch scrollBarAch HidePopUp(achievementPopup)@CloseAchievements");
		Lay(Get<PinchZoom>(home), "-: ZoomEyeBtnPressed@zoomBtn FrontBtnPressed@zoomFrontBtn BackBtnPressed@zoomBackBtn");
		Lay(eh, "-: HitM1Btn@M1 HitM2Btn@M2 HitM3Btn@M3 HitS1Btn@S1 HitS2Btn@S2 HitS3Btn@S3 SupplementBtn ClickUpgradeMealSnackBtn; "
			+ "foodSelectedPopUp: icon FoodNameLabel HungerLabel EnergyLabel EatNowBtn CloseFoodSelected Close; confirmationPopUp: CloseConfirmation; "
			+ "SupplementContainer: GoHardCount CreatineCount NitroCount RestBestCount ClickGoHardBtn ClickCreatineBtn ClickNitroBtn ClickRestBestBtn "
			+ "SupplementContainerCloseBtn; BgSprite: CreatineText GoHardtext NitroText RestBestTexT ClickBgSpriteSelectBtn@BgSpriteSelectBtn ClickBgSpriteCloseBtn; "
			+ "ConfirmationBG: ConfBG_NitroName ConfBG_GoHardName ConfBG_CreatineName ConfBG_RestBestName ClickConfBGYesBtn ClickConfBGNoBtn; "
			+ "SupplementBar: GoHarderBCAAMixBrTxt CreatineMatrixBrTxt NitroPreworkoutBrTxt RestBestFormulaBrTxt; SupplementOverPopUp: SupplementOverPopUpCloseBtn; CanRepeatBG: canRepeatBgLabel CanRepeatBGCloseBtn; "
			+ "UpgradeBG: ClickMealsLevelUpBtn ClickSnacksLevelUpBtn UpgradeBGCloseBtn; "
			+ "UpgradePopUpBgMeal: BgMealCostLbl BgMealEngryLbl BgMealHungerLbl BgMealLevelLbl ClickMealUpGradeNowBtn UpgradePopUpBgMealCloseBtn; "
			+ "UpgradePopUpBgSnack: BgSnackCostLbl BgSnackEngryLbl BgSnackHungerLbl BgSnackLevelLbl ClickSnackUpGradeNowBtn UpgradePopUpBgSnackCloseBtn; "
			+ "BlackPopupBG: Interogate Confirm; Interogate: finalCostLbl BlackPopupBGBuyBtn BlackPopupBGCancleBtn; Confirm: ConfirmCloseBtn; BuyCoins: BuyCoinsClose");
		Lay(th, "SelectMusclePopUp: MuscleGroupHeading muscleGroupSprite CloseMe@CloseExercises; selectRepPopUp: OnTrainPressedRep@TrainReps CloseMe@CloseReps; "
			+ "selectWeightPopUpW: weightedPopUpHeading OnSelectPressedWeight@SelectWeight CloseMeWeightW@CloseWeight; "
			+ "selectWeightPopUpR: OnTrainPressedWeight@TrainWeight CloseMeWeightR@CloseWeightReps; cardioPopUp: muscleGroupSpriteC OnTrainPressedCardio@TrainCardio CloseMeCardio@CloseCardio");
		Lay(Get<SleepScreenController>(sleep), "-: SleepPressed@SleepBtn; SleepBtn: sleepBtnLbl");
		Lay(Get<WorkScreenHandler>(work), "-: WorkBtnPressed@WorkButton; workFinishedPopUp: CloseBtnPressed@Close");
		Lay(Get<ShopScreenController>(shop), "-: FoodBtnPressed SupplementBtnPressed BuyMoreCoinsBtnPressed AccessoriesBtnPressed; "
			+ "SupplementPanel: GoHarderBtnPressed RestBestBtnPressed NitroBtnPressed CreatineBtnPressed SupplementPanelCrossBtnPressed; "
			+ "SupplementInfoPanel: infoTextSprite SupplementBuyNowBtnPressed SupplementInfoPanelCrossBtnPressed; "
			+ "BuyMoreCoinsPanel: BMCP1000CoinsBtnPressed BMCP2000CoinsBtnPressed BMCP4000CoinsBtnPressed BMCP10000CoinsBtnPressed BMCP20000CoinsBtnPressed CloseBtnBMCPPressed; "
			+ "ConfirmationPanelBMCP: buyMoreMoneyPopUp BuyBtnCP_BMCPPressed CancelBtnCP_BMCPPressed; "
			+ "AccDefault: ShortsBtnAccPressed GlovesBtnAccPressed SingletBtnAccPressed ShoesBtnAccPressed CrossBtnAccDefaultPressed; "
			+ "ItemPopUpPanelAcc: accHeadingLbl accLevelLbl accDescHeadingLbl accDescBriefLbl accEnergyMaxLbl accCostLbl UpgradeBtnAccPressed CrossBtnItemPopUpPanelAccPressed; "
			+ "ConfirmationPopUpAcc: ItemDescLabelAccCf CostLabelConfirm BuyBtnAccPressed CancleBtnAccPressed");
		Lay(sh, "SettingScreen: settingScreenScrollView soundToggle musicToggle SoundToggleChanged@soundToggle MusicToggleChanged@musicToggle "
			+ "ChangePasswordClicked ContactButtonPressed ResetUser LogoutButtonPressed; "
			+ "ContactScreen: contactCategory contactDescription ContactScreenSubmitButtonPressed ContactScreenCancelButtonPressed; "
			+ "contactScreenConfirmationPopUp: ContactScreenCloseButtonPressed; "
			+ "PasswordScreen: oldPassword newPassword confirmNewPassword changePasswordInvalidSprite PasswordSubmitButtonPressed PasswordCancelButtonPressed; "
			+ "PasswordPopUp: passwordScreenSuccessLabel passwordScreenFailedLabel PasswordCloseButtonPressed; resetPanel: ResetYesPressed ResetNoPressed; logOutPanel: LogoutYesPressed LogoutNoPressed");
		Lay(Get<TopPanelMover>(top), "-: CallPanelDown@collapsedPanelButton LevelValueLabel CoinLabel StrengthLabel; "
			+ "floatingPanel: expandedPanelButton CallPanelUp@expandedPanelButton expBar hungerBar energyBar");
		Lay(Get<BottomBarController>(bottom), "-: HomeScreen@HomeBtn EatScreen@EatBtn TrainScreen@TrainBtn SleepScreen@RestBtn "
			+ "WorkScreen@WorkBtn ShopScreen@ShopBtn SettingScreen@SettingsBtn");
		foreach (Transform t in bottom.transform) Get<BottomBarController>(bottom).buttonList.Add(Get<UIButton>(t.gameObject));
		Lay(Get<RestoreReviveHandler>(ui.transform.Find("RestoreRevive").gameObject), "-: RestoreBtnClicked@restorePlusBtn; "
			+ "restoreStarvePopup: RestoreStarvePopupCloseBtnClicked; restorePayPopup: restorePayPriceLabel RestorePayPopupYesBtnClicked RestorePayPopupNoBtnClicked; "
			+ "restoreSuccessPopup: RestoreSuccessPopupCloseBtnClicked; "
			+ "reviveDiasterPopup: reviveDiasterPriceLabel ReviveDiasterPopupReviveBtnClicked ReviveDiasterPopupCreateNewBtnClicked; "
			+ "revivePayPopup: revivePayPriceLabel RevivePayPopupYesBtnClicked RevivePayPopupNoBtnClicked; reviveSuccessPopup: ReviveSuccessPopupCloseBtnClicked; "
			+ "reviveCreateNewUserMessagePopup: ReveiveCreateNewUserPopupCloseBtnClicked; purchaseCoinPopup: RestoreReviveBMCP1000CoinsBtnPressed "
			+ "RestoreReviveBMCP2000CoinsBtnPressed RestoreReviveBMCP4000CoinsBtnPressed RestoreReviveBMCP10000CoinsBtnPressed "
			+ "RestoreReviveBMCP20000CoinsBtnPressed RestoreReviveCloseBtnBMCPPressed");
	}
}
