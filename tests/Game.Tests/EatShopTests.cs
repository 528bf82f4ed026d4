/*
 * Drives the game through GameHost sessions to check the eat, shop and restore/revive screens
 * against the user record the server keeps. Each test creates a server user and edits its record
 * with GameStore.UpdateUser before or during play. It then logs in and issues press, click, type
 * and wait commands through Session.Run. Assertions read the text Run returns (shown, hidden,
 * label, alert and refused entries) and live state: the GameUser record, the UserInfoDetailC
 * strings and the screen objects reached through MainScriptReference. Moving a stored timestamp
 * back makes the server see elapsed time, and a matching wait runs the client's frames for that
 * span.
 */
using GameServer;
using UnityEngine;
using Xunit;

public class EatShopTests
{
	/// <summary>
	/// These are expression properties, read through MainScriptReference at each use, so after a
	/// restart or a new log-in they reach the current scene's instances.
	/// </summary>
	static EatScreenHandler Eat => MainScriptReference.instance.eatScreenHandler;
	static ShopScreenController Shop => MainScriptReference.instance.shopScreenController;
	static RestoreReviveHandler Restore => MainScriptReference.instance.restoreReviveHandler;

	/// <summary>
	/// Fails the test at once when UpdateUser returns false, so later assertions never run against
	/// a record that was not changed.
	/// </summary>
	static void Change(GameUser user, Action<GameUser> change) => Assert.True(GameStore.UpdateUser(user.Id, change));

	/// <summary>
	/// Uses activeInHierarchy, so an object whose own flag is on still counts as hidden while any
	/// parent is inactive.
	/// </summary>
	static bool Shown(GameObject g) => g.activeInHierarchy;

	[Fact]
	public void EatingAMealShowsTheFoodThenLocksTheSlotAndCountsItDownEachMinute()
	{
		GameUser user = GameHost.NewUser();
		// The first meal's card shows +20 energy and +30 hunger, so energy goes from 50 to 70 and
		// hunger from 40 to 70. It costs 10 of a new user's 500 coins, leaving 490.
		Change(user, u => { u.Energy = 50; u.Hunger = 40; });
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.EatScreen");

		string food = game.Run("press EatScreenHandler.HitM1Btn");
		Assert.Contains("[label] FoodNameLabel: Chicken Ceasar salad", food);
		Assert.Contains("[label] HungerLabel: 30", food);
		Assert.Contains("[label] EnergyLabel: 20", food);
		Assert.Equal("salad", Eat.icon.spriteName);

		// The eating clip gets a length of 1000 so its audio object is still in the scene when it
		// is looked up after the press.
		BaseManager.instance.sfxEatingSound.length = 1000;
		string eaten = game.Run("press EatScreenHandler.EatNowBtn");
		Assert.Contains("[shown] confirmationPopUp", eaten);
		Assert.NotNull(GameObject.Find("Audio-sfxEatingSound"));
		Assert.Contains("[label] CoinLabel: 490", eaten);
		Assert.Equal(490, user.Coins);
		Assert.Equal(70, user.Energy);
		Assert.Equal("70", UserInfoDetailC.energy);
		Assert.InRange(int.Parse(UserInfoDetailC.hunger), 69, 70);

		// The server's clock runs on while frames run: a meal eaten "a second later" keeps its difference at 0.
		Change(user, u => u.SlotsUsed["meal1"] = DateTime.UtcNow.AddSeconds(1));
		game.Run("press EatScreenHandler.CloseConfirmation");
		// Closing the confirmation locks the eaten slot with a full 24:00 on its label while the
		// second meal slot stays open. Each later minute of frames takes one minute off the label.
		Assert.False(Eat.M1.enabled);
		Assert.Equal("24:00", Eat.M1.GetComponentInChildren<UILabel>().text);
		Assert.True(Eat.M2.enabled);
		Assert.Contains("[label] M1: 23:59", game.Run("wait 60"));
		Assert.Contains("[label] M1: 23:58", game.Run("wait 60"));
	}

	[Fact]
	public void SlotsFollowTheServerAndALockedSlotOrTooFewCoinsAreRefusedWithItsMessage()
	{
		GameUser user = GameHost.NewUser();
		DateTime now = DateTime.UtcNow;
		// meal2 was used 25 h ago, past a 24 h lock, and by the time the eat screen opens the
		// server has dropped its key. snack1 was used 1 h 59 min 30 s ago, which leaves 22 h 0 min
		// 30 s; that shows as 22:00.
		Change(user, u => { u.SlotsUsed["meal2"] = now.AddHours(-25); u.SlotsUsed["snack1"] = now.AddHours(-2).AddSeconds(30); });
		Session game = GameHost.LogIn(user);

		string screen = game.Run("press BottomBarController.EatScreen");
		Assert.Contains("[label] S1: 22:00", screen);
		Assert.False(Eat.S1.enabled);
		Assert.True(Eat.M2.enabled);
		// An open slot's label is empty rather than 00:00.
		Assert.Equal("", Eat.M2.GetComponentInChildren<UILabel>().text);
		Assert.False(user.SlotsUsed.ContainsKey("meal2"));

		// A disabled slot button refuses the press, so no food popup opens.
		Assert.Contains("[refused] S1 is disabled", game.Run("press EatScreenHandler.HitS1Btn"));
		Assert.False(Shown(Eat.foodSelectedPopUp));

		// With 5 coins the meal is refused with an alert. The food popup stays open for another
		// choice, and neither the slot nor the coins change.
		Change(user, u => u.Coins = 5);
		game.Run("press EatScreenHandler.HitM2Btn");
		Assert.Contains("[alert] : insuficient account balance", game.Run("press EatScreenHandler.EatNowBtn"));
		Assert.True(Shown(Eat.foodSelectedPopUp));
		Assert.False(user.SlotsUsed.ContainsKey("meal2"));
		Assert.Equal(5, user.Coins);
	}

	[Fact]
	public void UpgradingMealsShowsTheNextLevelAndBuysIt()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.EatScreen");
		game.Run("press EatScreenHandler.ClickUpgradeMealSnackBtn");

		// At meal level 1 the offer is level 2 for 200 coins, with 25% energy and 35% hunger.
		// Buying it leaves 300 of the 500 coins, and the confirm panel replaces the question
		// panel.
		string offer = game.Run("press EatScreenHandler.ClickMealsLevelUpBtn");
		Assert.Contains("[shown] UpgradePopUpBgMeal", offer);
		Assert.Contains("[label] BgMealCostLbl: 200", offer);
		Assert.Contains("[label] BgMealEngryLbl: 25%", offer);
		Assert.Contains("[label] BgMealHungerLbl: 35%", offer);
		Assert.Contains("[label] BgMealLevelLbl: 2", offer);
		Assert.Contains("[label] finalCostLbl: 200", game.Run("press EatScreenHandler.ClickMealUpGradeNowBtn"));

		string bought = game.Run("press EatScreenHandler.BlackPopupBGBuyBtn");
		Assert.Contains("[shown] Confirm", bought);
		Assert.Contains("[hidden] Interogate", bought);
		Assert.Equal(2, user.MealLevel);
		Assert.Equal(300, user.Coins);
		// After closing, the upgrade background is gone and the first meal slot offers the level-2
		// food.
		game.Run("press EatScreenHandler.ConfirmCloseBtn");
		Assert.False(Shown(Eat.UpgradeBG));
		Assert.Contains("[label] FoodNameLabel: Green leaf Salad with Chicken", game.Run("press EatScreenHandler.HitM1Btn"));

		// An offer of single-digit or decimal values shows their whole part.
		GameManager.instance.checkMealSnack = new GameManager.CheckMealSnack("5", "7.5", "3", "300");
		// The joined labels run meal energy, meal hunger, snack energy, snack hunger. Both popups
		// read the same offer object, so 7.5 gives 7% in each energy label.
		Eat.PrepareUpgradePopUpBgMealUi();
		Eat.PrepareUpgradePopUpBgSnackUi();
		Assert.Equal("7% 5% 7% 5%", string.Join(" ", Eat.BgMealEngryLbl.text, Eat.BgMealHungerLbl.text, Eat.BgSnackEngryLbl.text, Eat.BgSnackHungerLbl.text));
	}

	[Fact]
	public void UpgradeRefusalsOpenBuyCoinsForTooFewCoinsAndOtherwiseShowTheServersMessage()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.EatScreen");
		game.Run("press EatScreenHandler.ClickUpgradeMealSnackBtn");

		// The snack offer comes in snack_* keys and fills the snack popup.
		string offer = game.Run("press EatScreenHandler.ClickSnacksLevelUpBtn");
		Assert.Contains("[shown] UpgradePopUpBgSnack", offer);
		// The snack upgrade to level 2 costs 100 coins and shows 13% energy.
		Assert.Contains("[label] BgSnackCostLbl: 100", offer);
		Assert.Contains("[label] BgSnackEngryLbl: 13%", offer);
		game.Run("press EatScreenHandler.ClickSnackUpGradeNowBtn");

		// With 50 of the 100 coins the buy opens the buy-coins panel instead of an alert, and the
		// snack level stays at 1. Closing that panel takes down all three layers.
		Change(user, u => u.Coins = 50);
		string poor = game.Run("press EatScreenHandler.BlackPopupBGBuyBtn");
		Assert.Contains("[shown] BuyCoins", poor);
		Assert.DoesNotContain("[alert]", poor);
		Assert.Equal(1, user.SnackLevel);
		game.Run("press EatScreenHandler.BuyCoinsClose");
		Assert.False(Shown(Eat.BuyCoins) || Shown(Eat.BlackPopupBG) || Shown(Eat.UpgradeBG));

		// The offer went stale (the level was bought elsewhere): the server's message, not its error code.
		game.Run("press EatScreenHandler.ClickUpgradeMealSnackBtn");
		game.Run("press EatScreenHandler.ClickSnacksLevelUpBtn");
		game.Run("press EatScreenHandler.ClickSnackUpGradeNowBtn");
		// The stored snack level is raised to 2 after the offer was fetched, so the server refuses
		// the buy. The alert carries the server's text, no confirm panel appears and the 500 coins
		// are untouched.
		Change(user, u => { u.Coins = 500; u.SnackLevel = 2; });
		game.Run("press EatScreenHandler.BlackPopupBGBuyBtn");
		Assert.Equal(": this level cannot be bought", EtceteraAndroid.LastAlert);
		Assert.False(Shown(Eat.Confirm));
		Assert.Equal(500, user.Coins);

		// At the top level there is nothing to offer.
		Change(user, u => u.MealLevel = 10);
		// At meal level 10 the level-up button alerts the server's highest-level message instead
		// of opening an offer.
		game.Run("press EatScreenHandler.ClickMealsLevelUpBtn");
		Assert.Equal(": you have reached the highest level", EtceteraAndroid.LastAlert);
	}

	[Fact]
	public void ASupplementBoughtInTheShopIsTakenOnTheEatScreenAndItsBarShrinksEachMinute()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		// Go Harder costs 150 coins (500 to 350) and stores 3 shots under "BCAA Blend". The info
		// panel's sprite names that product.
		game.Run("press BottomBarController.ShopScreen");
		game.Run("press ShopScreenController.SupplementBtnPressed");
		Assert.Contains("[shown] SupplementInfoPanel", game.Run("press ShopScreenController.GoHarderBtnPressed"));
		Assert.Equal("goharder bcaa mix text", Shop.infoTextSprite.spriteName);
		Assert.Contains("[alert] : Success", game.Run("press ShopScreenController.SupplementBuyNowBtnPressed"));
		Assert.Equal(3, user.Shots["BCAA Blend"]);
		Assert.Equal(350, user.Coins);

		game.Run("press BottomBarController.EatScreen");
		// The counts come from the shots the server stores: 3 for BCAA and none for Nitro.
		string counts = game.Run("press EatScreenHandler.SupplementBtn");
		Assert.Contains("[label] GoHardCount: 3", counts);
		Assert.Contains("[label] NitroCount: 0", counts);
		// Choosing Go Harder shows only its own text. Selecting it then asks for confirmation
		// before a shot is used.
		Assert.Contains("[shown] BgSprite", game.Run("press EatScreenHandler.ClickGoHardBtn"));
		Assert.True(Shown(Eat.GoHardtext) && !Shown(Eat.NitroText));
		Assert.Contains("[shown] ConfirmationBG", game.Run("press EatScreenHandler.ClickBgSpriteSelectBtn"));

		// Taking a shot uses one (3 to 2), shows the bar with the Go Harder caption and starts the
		// bar full.
		string taken = game.Run("press EatScreenHandler.ClickConfBGYesBtn");
		Assert.Contains("[shown] SupplementBar", taken);
		Assert.True(Shown(Eat.GoHarderBCAAMixBrTxt));
		Assert.False(Shown(Eat.NitroPreworkoutBrTxt));
		Assert.Equal(2, user.Shots["BCAA Blend"]);
		UIScrollBar bar = Eat.SupplementBar.GetComponent<UIScrollBar>();
		float full = bar.barSize;
		Assert.InRange(full, 0.99f, 1f);
		// One minute takes 1/360 off the bar, so a full bar lasts 360 minutes, six hours. The
		// 0.001 margin absorbs float error.
		game.Run("wait 60");
		Assert.InRange(bar.barSize, full - 1f / 360 - 0.001f, full - 1f / 360 + 0.001f);

		// A second take within 24 hours is refused with the label's message and uses no shot.
		game.Run("press EatScreenHandler.SupplementBtn");
		game.Run("press EatScreenHandler.ClickGoHardBtn");
		game.Run("press EatScreenHandler.ClickBgSpriteSelectBtn");
		string again = game.Run("press EatScreenHandler.ClickConfBGYesBtn");
		Assert.Contains("[label] canRepeatBgLabel: You can only have one supplement within 24 hours !", again);
		Assert.Equal(2, user.Shots["BCAA Blend"]);
	}

	[Fact]
	public void ASupplementWithNoShotsLeftShowsTheNoneLeftPopupAndABarThatRunsOutHides()
	{
		GameUser user = GameHost.NewUser();
		DateTime now = DateTime.UtcNow;
		// Nitro runs 4 hours; this one has two and a half minutes left. A locked meal keeps the minute repeater going.
		Change(user, u => { u.SlotsUsed["meal1"] = now.AddHours(-1); u.Shots["Nitro Pre-workout"] = 1; u.SupplementTouched["Nitro Pre-workout"] = now; u.ActiveSupplement = "Nitro Pre-workout"; u.SupplementStart = now.AddHours(-4).AddSeconds(150); });
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.EatScreen");
		// At log-in the running supplement's bar and Nitro caption are already shown, with nothing
		// pressed.
		Assert.True(Shown(Eat.SupplementBar) && Shown(Eat.NitroPreworkoutBrTxt));

		game.Run("press EatScreenHandler.SupplementBtn");
		// Creatine has no stored shots, so selecting it opens the none-left popup instead of the
		// confirmation. Closing that popup also hides the selection sprite.
		game.Run("press EatScreenHandler.ClickCreatineBtn");
		Assert.Contains("[shown] SupplementOverPopUp", game.Run("press EatScreenHandler.ClickBgSpriteSelectBtn"));
		Assert.False(Shown(Eat.ConfirmationBG));
		game.Run("press EatScreenHandler.SupplementOverPopUpCloseBtn");
		Assert.False(Shown(Eat.BgSprite));

		// Three minutes pass on the server too.
		Change(user, u => u.SupplementStart = u.SupplementStart.AddMinutes(-3));
		// The 150 s that were left are exceeded by this wait, so the minute check finds the
		// supplement over and hides its bar.
		game.Run("wait 180");
		Assert.False(Shown(Eat.SupplementBar));
	}

	[Fact]
	public void BuyingAnAccessoryTakesCoinsRaisesMaxEnergyAndPutsItOnTheSkinKeptOnTheServer()
	{
		GameUser user = GameHost.NewUser();
		// The stored skin starts as AccountTests.RedJpeg(), which the gloves purchase later blends
		// over.
		Change(user, u => u.Image = AccountTests.RedJpeg());
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.ShopScreen");
		game.Run("press ShopScreenController.AccessoriesBtnPressed");
		// Shorts at level 1 give +5 max energy for 150 coins.
		string item = game.Run("press ShopScreenController.ShortsBtnAccPressed");
		Assert.Contains("[label] accLevelLbl: Level 1", item);
		Assert.Contains("[label] accDescHeadingLbl: Everyday Shorts:", item);
		Assert.Contains("[label] accEnergyMaxLbl: Energy Max: +5", item);
		Assert.Contains("[label] accCostLbl: Cost: 150", item);
		string confirm = game.Run("press ShopScreenController.UpgradeBtnAccPressed");
		Assert.Contains("[label] ItemDescLabelAccCf: Shorts: Level 1", confirm);
		Assert.Contains("[label] CostLabelConfirm: 150", confirm);

		Texture before = CharacterManager.instance.skinMeshRenderer.material.mainTexture;
		// Buying takes 150 coins (500 to 350), raises max energy from 100 to 105 and sets shorts
		// to 1. It also replaces the skin texture and uploads an image that starts with the JPEG
		// marker bytes FF D8.
		string bought = game.Run("press ShopScreenController.BuyBtnAccPressed");
		Assert.Contains("[label] CoinLabel: 350", bought);
		Assert.Contains("[hidden] AccessoriesPanel", bought);
		Assert.Equal("105", UserInfoDetailC.max_energy);
		Assert.Equal(1, user.Accessories["shorts"]);
		Assert.Equal(105, user.MaxEnergy);
		Assert.NotSame(before, CharacterManager.instance.skinMeshRenderer.material.mainTexture);
		Assert.NotNull(user.Image);
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, user.Image.Take(2).ToArray());

		// Reopening the shorts item now offers level 2.
		game.Run("press ShopScreenController.AccessoriesBtnPressed");
		Assert.Contains("[label] accLevelLbl: Level 2", game.Run("press ShopScreenController.ShortsBtnAccPressed"));

		// The next start logs in by itself and puts on the skin the server keeps, and the next
		// accessory is blended over that skin.
		game = GameHost.Start(Application.persistentDataPath);
		// Starting on the same data folder logs in without typing and reaches level 3. The worn
		// texture's pixels equal the stored image, decoded.
		Assert.Equal(3, Application.loadedLevel);
		Texture2D kept = new Texture2D(2, 2);
		kept.LoadImage(user.Image);
		Assert.Equal(kept.GetPixels32(), ((Texture2D)CharacterManager.instance.skinMeshRenderer.material.mainTexture).GetPixels32());
		game.Run("press BottomBarController.ShopScreen");
		game.Run("press ShopScreenController.AccessoriesBtnPressed");
		game.Run("press ShopScreenController.GlovesBtnAccPressed");
		game.Run("press ShopScreenController.UpgradeBtnAccPressed");
		// The gloves image is built on the stored red skin, so its first pixel keeps a red value
		// above 0.8.
		game.Run("press ShopScreenController.BuyBtnAccPressed");
		Assert.Equal(1, user.Accessories["gloves"]);
		Assert.True(AccountTests.WearsRedSkin());
		kept.LoadImage(user.Image);
		Assert.True(kept.GetPixels()[0].r > 0.8f);
	}

	[Fact]
	public void AnAccessoryWithTooFewCoinsShowsInsufficientBalanceAndChangesNothing()
	{
		GameUser user = GameHost.NewUser();
		// 100 coins is short of the gloves' price, so the buy brings an alert. Gloves stay 0,
		// coins stay 100, no image is stored, the confirmation stays open and costs still reads
		// 100.
		Change(user, u => u.Coins = 100);
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.ShopScreen");
		game.Run("press ShopScreenController.AccessoriesBtnPressed");
		game.Run("press ShopScreenController.GlovesBtnAccPressed");
		game.Run("press ShopScreenController.UpgradeBtnAccPressed");

		Assert.Contains("[alert] : Insufficient Account Balance", game.Run("press ShopScreenController.BuyBtnAccPressed"));
		Assert.Equal(0, user.Accessories["gloves"]);
		Assert.Equal(100, user.Coins);
		Assert.Null(user.Image);
		Assert.True(Shown(Shop.ConfirmationPopUpAcc));
		Assert.Equal("100", UserInfoDetailC.costs);
	}

	[Fact]
	public void BuyingCoinsThroughUnpaidBillingFailsAndLeavesTheCoins()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.ShopScreen");
		// The 4000-coin pack goes through billing that reports User Cancelled. The confirmation
		// closes, the blocker is hidden, test mode is off and the 500 coins stay.
		game.Run("press ShopScreenController.BuyMoreCoinsBtnPressed");
		Assert.Contains("want to buy 4000 Coins", game.Run("press ShopScreenController.BMCP4000CoinsBtnPressed"));

		string bought = game.Run("press ShopScreenController.BuyBtnCP_BMCPPressed");
		Assert.Contains("[alert] Failed: User Cancelled", bought);
		Assert.Contains("[hidden] ConfirmationPanelBMCP", bought);
		Assert.False(InAppCoinPurchaseScript.instance.isTesting);
		Assert.False(Shown(InAppCoinPurchaseScript.instance.inAppBlocker));
		Assert.Equal(500, user.Coins);
		Assert.Equal("500", UserInfoDetailC.costs);
	}

	[Fact]
	public void APurchaseTheStoreReportsPaidAddsItsPacksCoinsOnce()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);

		// A success raised directly on the billing manager adds the 10000 of gymsim10000 exactly
		// once: 500 + 10000 = 10500. The zero wait lets the client show the new total.
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = "gymsim10000" });
		Assert.Contains("[label] CoinLabel: 10500", game.Run("wait 0"));
		Assert.Equal(10500, user.Coins);
		Assert.Equal("10500", UserInfoDetailC.costs);
	}

	[Fact]
	public void TheBackgroundCheckFindsADayWithoutFoodAndARestoreRefillsHunger()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		// The last meal was 30 h ago. The background check shows nothing in the first 80 s, then
		// within the next 20 s it opens the eat screen and the starve popup and sets hungerStatus
		// to 1.
		GameStore.SetLastAte(user.Id, DateTime.UtcNow.AddHours(-30));

		Assert.DoesNotContain("restoreStarvePopup", game.Run("wait 80"));
		string starving = game.Run("wait 20");
		Assert.Contains("[shown] EatScreen", starving);
		Assert.Contains("[shown] restoreStarvePopup", starving);
		Assert.Equal(1, GameManager.instance.hungerStatus);

		game.Run("press RestoreReviveHandler.RestoreStarvePopupCloseBtnClicked");
		// A restore at this stage costs 100, taking coins from 500 to 400 and putting hunger back
		// to 100.
		Assert.Contains("[label] restorePayPriceLabel: 100", game.Run("press RestoreReviveHandler.RestoreBtnClicked"));
		string paid = game.Run("press RestoreReviveHandler.RestorePayPopupYesBtnClicked");
		Assert.Contains("[shown] restoreSuccessPopup", paid);
		Assert.Equal(400, user.Coins);
		Assert.Equal("400", UserInfoDetailC.costs);
		Assert.Equal("100", UserInfoDetailC.hunger);

		game.Run("press RestoreReviveHandler.RestoreSuccessPopupCloseBtnClicked");
		// After a restore, the restore button opens no pay popup, and no restore popup returns
		// over 100 s.
		Assert.DoesNotContain("restorePayPopup", game.Run("press RestoreReviveHandler.RestoreBtnClicked"));
		Assert.DoesNotContain("[shown] restore", game.Run("wait 100"));
	}

	[Fact]
	public void RestoringAfterTwoDaysCostsMoreAndADeclinedOfferDoesNotReturn()
	{
		GameUser user = GameHost.NewUser();
		// Setting last-ate 50 h back before log-in shows the starve popup at log-in with
		// restoreStatus 2 and a price of 200.
		GameStore.SetLastAte(user.Id, DateTime.UtcNow.AddHours(-50));
		Session game = GameHost.LogIn(user);
		Assert.True(Shown(Restore.restoreStarvePopup));
		Assert.Equal(2, GameManager.instance.restoreStatus);

		game.Run("press RestoreReviveHandler.RestoreStarvePopupCloseBtnClicked");
		Assert.Contains("[label] restorePayPriceLabel: 200", game.Run("press RestoreReviveHandler.RestoreBtnClicked"));
		// Declining the pay popup keeps the starve popup from coming back over 100 s and charges
		// nothing.
		game.Run("press RestoreReviveHandler.RestorePayPopupNoBtnClicked");
		Assert.DoesNotContain("[shown] restoreStarvePopup", game.Run("wait 100"));
		Assert.Equal(500, user.Coins);
	}

	[Fact]
	public void AStarvedCharacterIsRevivedForItsPriceAndGetsFullEnergy()
	{
		GameUser user = GameHost.NewUser();
		// 80 h without food brings up the revive popup at log-in, priced 500.
		Change(user, u => { u.Energy = 10; u.LastAte = DateTime.UtcNow.AddHours(-80); });
		Session game = GameHost.LogIn(user);
		Assert.True(Shown(Restore.reviveDiasterPopup));
		Assert.Equal("500", Restore.reviveDiasterPriceLabel.text);

		// The restore button does nothing while the revive offer is up.
		Assert.DoesNotContain("restorePayPopup", game.Run("press RestoreReviveHandler.RestoreBtnClicked"));
		Assert.Contains("[label] revivePayPriceLabel: 500", game.Run("press RestoreReviveHandler.ReviveDiasterPopupReviveBtnClicked"));
		// Reviving takes all 500 coins and raises energy from 10 to 100.
		Assert.Contains("[shown] reviveSuccessPopup", game.Run("press RestoreReviveHandler.RevivePayPopupYesBtnClicked"));
		Assert.Equal(0, user.Coins);
		Assert.Equal(100, user.Energy);
		Assert.Equal("100", UserInfoDetailC.energy);
		game.Run("press RestoreReviveHandler.ReviveSuccessPopupCloseBtnClicked");
		Assert.False(Shown(Restore.reviveSuccessPopup));
	}

	[Fact]
	public void ReviveWithTooFewCoinsOffersUnpaidCoinPacksAndCreateNewLogsOut()
	{
		GameUser user = GameHost.NewUser();
		// 100 coins cannot pay the 500 revive, so the pay popup gives way to the coin packs. Their
		// billing fails and coins stay at 100, and closing the packs brings the pay popup back.
		Change(user, u => { u.Coins = 100; u.LastAte = DateTime.UtcNow.AddHours(-80); });
		Session game = GameHost.LogIn(user);
		game.Run("press RestoreReviveHandler.ReviveDiasterPopupReviveBtnClicked");

		string poor = game.Run("press RestoreReviveHandler.RevivePayPopupYesBtnClicked");
		Assert.Contains("[shown] purchaseCoinPopup", poor);
		Assert.Contains("[hidden] revivePayPopup", poor);
		Assert.Contains("[alert] Failed: User Cancelled", game.Run("press RestoreReviveHandler.RestoreReviveBMCP20000CoinsBtnPressed"));
		Assert.Equal(100, user.Coins);
		Assert.Contains("[shown] revivePayPopup", game.Run("press RestoreReviveHandler.RestoreReviveCloseBtnBMCPPressed"));

		// Declining returns to the revive popup. Create New then ends on level 1 with the stored
		// user_id removed.
		game.Run("press RestoreReviveHandler.RevivePayPopupNoBtnClicked");
		Assert.True(Shown(Restore.reviveDiasterPopup));
		Assert.Contains("[shown] reviveCreateNewUserMessagePopup", game.Run("press RestoreReviveHandler.ReviveDiasterPopupCreateNewBtnClicked"));
		game.Run("press RestoreReviveHandler.ReveiveCreateNewUserPopupCloseBtnClicked");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("user_id"));
	}
}
