/*
 * Logs users into the game through GameHost and checks the main screen: the top panel bars and
 * slide, the home popups and idle animation, the bottom bar tabs, sleep, work, settings and hunger
 * reminders. Server records are changed with GameStore.UpdateUser before or during a session.
 * Session.Run commands press buttons, type into fields, click widgets and run frames for a number
 * of seconds. Checks read Run's output, the stored GameUser, UserInfoDetailC strings, scene
 * objects and the notifications and alerts the plugin classes record. Restarts pass
 * Application.persistentDataPath to GameHost.Start so stored preferences and the log-in carry
 * over.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class MainScreenTests
{
	/// <summary>
	/// The home screen's idle clips; the sampling below looks for whichever of these is playing.
	/// </summary>
	static readonly string[] idleClips = { "IdleLookAROUND", "IdleLOOP", "IdlePOSE", "IdleSCRATCH" };

	/// <summary>
	/// Applies the change to the stored record before any log-in, so the session loads it. The
	/// result of UpdateUser is not checked here.
	/// </summary>
	static GameUser User(Action<GameUser> change)
	{
		GameUser user = GameHost.NewUser();
		GameStore.UpdateUser(user.Id, change);
		return user;
	}

	/// <summary>
	/// Transform.Find also returns inactive children, so a panel can be checked while it is hidden.
	/// </summary>
	static GameObject Panel(string name) => GameObject.Find("UI Root").transform.Find(name).gameObject;

	static UIButton Tab(string name) => MainScriptReference.instance.bottomBarController.buttonList.Find(b => b.name == name);

	/// <summary>
	/// Single throws unless exactly one energy-restored notification was sent since the last Start
	/// cleared the list.
	/// </summary>
	static string EnergyRestored() => ELANNotification.Sent.Single(n => n.StartsWith("Energy Restored!|Go hit the Gym!|"));

	/// <summary>
	/// Reads the number at the start of a notification's third field. In the energy checks it is
	/// compared with seconds, e.g. 96 * 60 = 5760 for a 96-minute sleep.
	/// </summary>
	static int Delay(string notification) => int.Parse(notification.Split('|')[2].Split(' ')[0]);

	// A countdown label's hh:mm in minutes; the server counts whole seconds, so a full 96 min may already read 01:35.
	static int Minutes(UILabel label) => int.Parse(label.text.Split(':')[0]) * 60 + int.Parse(label.text.Split(':')[1]);

	[Fact]
	public void TopPanelBarsShowTheFractionsEmptyUnderFourPercentAndForAZeroMaximum()
	{
		GameHost.LogIn(GameHost.NewUser());
		TopPanelMover top = MainScriptReference.instance.topPanelMover;

		// Hunger 30 of 120 gives 0.25. Energy 3 of 100 is 3%, under 4%, so its bar shows 0.
		// Experience counts from min_exp: (150 - 100) / (300 - 100) = 0.25.
		UserInfoDetailC.hunger = "30"; UserInfoDetailC.hunger_values = "120";
		UserInfoDetailC.energy = "3"; UserInfoDetailC.max_energy = "100";
		UserInfoDetailC.min_exp = "100"; UserInfoDetailC.experience = "150"; UserInfoDetailC.max_exp = "300";
		top.UpdateBars();
		Assert.Equal(0.25f, top.hungerBar.barSize, 3);
		Assert.Equal(0f, top.energyBar.barSize);
		Assert.Equal(0.25f, top.expBar.barSize, 3);

		// A max energy of 0 and a max_exp equal to min_exp (a zero range) both give an empty bar
		// instead of a division by zero.
		UserInfoDetailC.max_energy = "0";
		UserInfoDetailC.max_exp = "100";
		top.UpdateBars();
		Assert.Equal(0f, top.energyBar.barSize);
		Assert.Equal(0f, top.expBar.barSize);
	}

	[Fact]
	public void HomeAccountPopUpShowsTheAccountAndTheAchievementsPopUpTicksTheEarnedOnes()
	{
		GameUser user = User(u => { u.EnduranceCount = 3; u.PowerCount = 2; u.Coins = 40000; u.MusclePoints["pecs"] = 1000; });
		Session game = GameHost.LogIn(user);
		HomeScreenHandler home = MainScriptReference.instance.homeScreenHandler;

		string shown = game.Run("press HomeScreenHandler.ShowPopUp myAccPopUp");
		Assert.Contains("[shown] myAccPopUp", shown);
		Assert.Contains("[hidden] Anchor", shown);
		Assert.Contains("[label] nameLabel: " + user.Name, shown);
		Assert.Contains("[label] emailLabel: " + user.Email, shown);
		Assert.Contains("[label] favSetTypeLabel: Endurance", shown);
		// A new user's energy reads 80, and the abs, never trained, show level 1.
		Assert.Contains("[label] energyLabel: 80", shown);
		Assert.Equal(Tables.MuscleLevel(user, "pecs").ToString(), home.pecsLabel.text);
		Assert.Equal("1", home.absLabel.text);
		Assert.Contains("[hidden] myAccPopUp", game.Run("press HomeScreenHandler.HidePopUp myAccPopUp"));
		Assert.True(MainScriptReference.instance.Anchor.activeSelf);

		// With no network the account popup says so and takes down the progress dialog.
		string failed = GameHost.Offline(game, "press HomeScreenHandler.ShowPopUp myAccPopUp");
		Assert.Contains("[alert] : Network Failure", failed);
		Assert.False(EtceteraAndroid.ProgressShown);
		game.Run("press HomeScreenHandler.HidePopUp myAccPopUp");

		Assert.Contains("[shown] achievementPopup", game.Run("press HomeScreenHandler.ShowPopUp achievementPopup"));
		// Each achievement reads as "alpha toggle": earned items are fully opaque and ticked,
		// others are at half alpha and unticked.
		Func<string, string> item = name => {
			GameObject g = home.achievementListItems.Find(i => i.name == name);
			return g.GetComponent<UIWidget>().alpha + " " + g.GetComponentsInChildren<UIToggle>(true)[0].value;
		};
		Assert.Equal("1 True", item("MoneyChild"));
		Assert.Equal("0.5 False", item("RookieChild"));
		Assert.Contains("[hidden] achievementPopup", game.Run("press HomeScreenHandler.HidePopUp achievementPopup"));
	}

	[Fact]
	public void FavouriteSetTiesGoToPowerThenBalanced()
	{
		// With Power and Balanced tied at 2, Power wins. With Balanced and Endurance tied at 2,
		// Balanced wins.
		GameUser user = User(u => { u.PowerCount = 2; u.BalancedCount = 2; u.EnduranceCount = 1; });
		Session game = GameHost.LogIn(user);
		game.Run("press HomeScreenHandler.ShowPopUp myAccPopUp");
		Assert.Equal("Power", MainScriptReference.instance.homeScreenHandler.favSetTypeLabel.text);
		game.Run("press HomeScreenHandler.HidePopUp myAccPopUp");

		GameStore.UpdateUser(user.Id, u => { u.PowerCount = 1; u.EnduranceCount = 2; });
		game.Run("press HomeScreenHandler.ShowPopUp myAccPopUp");
		Assert.Equal("Balanced", MainScriptReference.instance.homeScreenHandler.favSetTypeLabel.text);
	}

	[Fact]
	public void HomePlaysARandomIdleClipEverySevenSecondsOrTheSleepClipWhenAsleep()
	{
		Session game = GameHost.LogIn(GameHost.NewUser());
		Animation anim = CharacterManager.instance.character.GetComponent<Animation>();
		game.Run("press BottomBarController.SleepScreen");
		game.Run("press BottomBarController.HomeScreen");
		var starts = new SortedSet<double>();
		for (int i = 0; i < 30; i++) {
			game.Run("wait 0.5");
			string clip = idleClips.FirstOrDefault(anim.IsPlaying);
			// Time.time minus the clip's position gives the moment it started. Rounding to 0.01 s
			// collapses samples of one play into a single entry of the set.
			if (clip != null) starts.Add(Math.Round(Time.time - anim[clip].time, 2));
		}
		Assert.True(starts.Count >= 2);
		// The first two plays start 7 s apart, within 0.05 s.
		Assert.InRange(starts.ElementAt(1) - starts.ElementAt(0), 6.95, 7.05);
		Assert.False(CharacterManager.instance.Bed.activeSelf);

		// Closing a popup restarts the schedule rather than adding one: one clip (which hides the bed) in the next 7 s.
		for (int i = 0; i < 3; i++) {
			game.Run("press HomeScreenHandler.ShowPopUp myAccPopUp");
			game.Run("press HomeScreenHandler.HidePopUp myAccPopUp");
			game.Run("wait 1");
		}
		int played = 0;
		for (float end = Time.time + 7; Time.time < end;) {
			// The bed is set active before each 0.1 s step, and a starting clip hides it, so each
			// hidden sighting counts one play.
			CharacterManager.instance.Bed.SetActive(true);
			game.Run("wait 0.1");
			if (!CharacterManager.instance.Bed.activeSelf) played++;
		}
		Assert.Equal(1, played);
		CharacterManager.instance.Bed.SetActive(false);

		game.Run("press BottomBarController.SleepScreen");
		// Sleeping and then returning home shows the bed with the rest clip at least 4 s in, and
		// no idle clip plays for 10 s.
		game.Run("press SleepScreenController.SleepPressed");
		game.Run("press BottomBarController.HomeScreen");
		Assert.True(CharacterManager.instance.Bed.activeSelf);
		Assert.True(anim["RestSTART"].time >= 4f);
		game.Run("wait 10");
		Assert.DoesNotContain(idleClips, anim.IsPlaying);
	}

	[Fact]
	public void CallPanelDownRefreshesTheTopPanelInTheBackgroundAndSlidesItDownAndCallPanelUpRaisesIt()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		TopPanelMover top = MainScriptReference.instance.topPanelMover;
		// Coins and energy changed on the server show after CallPanelDown with no progress dialog;
		// 50 of 100 energy puts the bar at 0.5.
		GameStore.UpdateUser(user.Id, u => { u.Coins = 777; u.Energy = 50; });

		string down = game.Run("press TopPanelMover.CallPanelDown");
		Assert.DoesNotContain("[progress]", down);
		Assert.False(EtceteraAndroid.ProgressShown);
		Assert.Contains("[label] CoinLabel: 777", down);
		Assert.Equal(0.5f, top.energyBar.barSize, 3);
		// One second of frames lets the slide end at postPos with the collapsed button hidden.
		// CallPanelUp returns the panel to prePos and clears the blocker.
		game.Run("wait 1");
		Assert.Equal(top.postPos, top.floatingPanel.transform.localPosition);
		Assert.False(top.collapsedPanelButton.gameObject.activeSelf);
		Assert.True(top.expandedPanelButton.isEnabled);

		game.Run("press TopPanelMover.CallPanelUp");
		game.Run("wait 1");
		Assert.Equal(top.prePos, top.floatingPanel.transform.localPosition);
		Assert.True(top.collapsedPanelButton.gameObject.activeSelf);
		Assert.False(top.blocker.activeSelf);
	}

	[Fact]
	public void EachBottomBarTabShowsItsScreenAndMarksItsButton()
	{
		Session game = GameHost.LogIn(GameHost.NewUser());
		// Each tuple holds the handler, the panel name and the button name. The settings handler
		// is SettingScreen while its panel is SettingsScreen.
		var tabs = new[] { ("EatScreen", "EatScreen", "EatBtn"), ("TrainScreen", "TrainScreen", "TrainBtn"), ("SleepScreen", "SleepScreen", "RestBtn"),
			("WorkScreen", "WorkScreen", "WorkBtn"), ("ShopScreen", "ShopScreen", "ShopBtn"), ("SettingScreen", "SettingsScreen", "SettingsBtn"), ("HomeScreen", "HomeScreen", "HomeBtn") };
		foreach (var (handler, screen, button) in tabs) {
			Assert.Contains("[shown] " + screen, game.Run("press BottomBarController." + handler));
			// Exactly one panel is active and exactly one button is disabled, the current tab's.
			// The top panel shows on every screen except settings.
			Assert.Equal(new[] { screen }, PanelManager.instance.Panels.Where(p => p.gameObject.activeSelf).Select(p => p.name));
			Assert.Equal(new[] { button }, MainScriptReference.instance.bottomBarController.buttonList.Where(b => !b.enabled).Select(b => b.name));
			Assert.Equal(screen != "SettingsScreen", MainScriptReference.instance.topPanelMover.topPanel.activeSelf);
		}
	}

	[Fact]
	public void SleepLocksWithTheCountdownAndTheNotificationForTheSleepAndWakingUpUnlocks()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		SleepScreenController sleep = MainScriptReference.instance.sleepScreenController;
		game.Run("press BottomBarController.SleepScreen");

		// A new user at 80 energy sleeps 96 minutes to reach 100. The notification delay is in
		// seconds: 5760, with 30 s of slack.
		string slept = game.Run("press SleepScreenController.SleepPressed");
		Assert.True(user.Sleeping);
		Assert.Contains("[label] sleepBtnLbl: Wake Up", slept);
		int left = Minutes(sleep.sleepTimer);
		Assert.InRange(left, 95, 96);
		Assert.InRange(Delay(EnergyRestored()), 96 * 60 - 30, 96 * 60);
		// While asleep, Eat, Rest, Train and Work are disabled, and a click on EatBtn is refused.
		Assert.Equal(new[] { "EatBtn", "RestBtn", "TrainBtn", "WorkBtn" },
			MainScriptReference.instance.bottomBarController.buttonList.Where(b => !b.enabled).Select(b => b.name).OrderBy(n => n));
		Assert.Contains("[refused] EatBtn is disabled", game.Run("click EatBtn"));
		game.Run("wait 60");
		Assert.Equal(left - 1, Minutes(sleep.sleepTimer));

		int cancelled = ELANNotification.Cancelled.Count(n => n == "notificationEnergyRestored");
		// Waking sets the timer to 00:00, cancels the energy notification and re-enables the tabs.
		// After a further 61 s the timer still reads 00:00, so no countdown keeps running.
		string woke = game.Run("press SleepScreenController.SleepPressed");
		Assert.False(user.Sleeping);
		Assert.Contains("[label] sleepBtnLbl: Sleep", woke);
		Assert.Equal("00:00", sleep.sleepTimer.text);
		Assert.True(ELANNotification.Cancelled.Count(n => n == "notificationEnergyRestored") > cancelled);
		Assert.True(Tab("EatBtn").enabled);
		game.Run("wait 61");
		Assert.Equal("00:00", sleep.sleepTimer.text);

		// The next sleep's notification follows the new sleep (4 h from half energy), not the last one.
		GameStore.UpdateUser(user.Id, u => u.Energy = 50);
		game.Run("press SleepScreenController.SleepPressed");
		Assert.InRange(Delay(ELANNotification.Sent.Last()), 240 * 60 - 30, 240 * 60);
	}

	[Fact]
	public void ASleepRunningAtLogInLocksWithTheNotificationForTheRestAndAnEndedOneWakesUp()
	{
		// Sleep began 30 of 96 minutes ago. Log-in opens the sleep screen and schedules the
		// notification for the remaining 66 minutes.
		GameUser user = User(u => { u.Sleeping = true; u.SleepStart = DateTime.UtcNow.AddMinutes(-30); u.SleepMinutes = 96; u.SleepStartEnergy = 80; });
		GameHost.LogIn(user);
		Assert.True(Panel("SleepScreen").activeSelf);
		Assert.Equal("Wake Up", MainScriptReference.instance.sleepScreenController.sleepBtnLbl.text);
		Assert.InRange(Delay(EnergyRestored()), 66 * 60 - 30, 66 * 60);

		// A sleep started 2 h ago is past its 96 minutes. Log-in wakes the user at full energy,
		// sends no notification and leaves the tabs enabled.
		GameUser rested = User(u => { u.Sleeping = true; u.SleepStart = DateTime.UtcNow.AddHours(-2); u.SleepMinutes = 96; u.SleepStartEnergy = 80; });
		GameHost.LogIn(rested);
		Assert.False(rested.Sleeping);
		Assert.Equal(100, rested.Energy);
		Assert.DoesNotContain(ELANNotification.Sent, n => n.StartsWith("Energy Restored!"));
		Assert.True(Tab("EatBtn").enabled);
	}

	[Fact]
	public void SleepWithFullEnergyShowsEnergyFullAndSendsNothing()
	{
		GameUser user = User(u => u.Energy = u.MaxEnergy);
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.SleepScreen");
		Assert.Contains("[alert] Energy Full!: You do not need to rest right now", game.Run("press SleepScreenController.SleepPressed"));
		Assert.False(user.Sleeping);
		Assert.Equal("Sleep", MainScriptReference.instance.sleepScreenController.sleepBtnLbl.text);
	}

	[Fact]
	public void WorkLocksForEightHoursAndStoppingShowsTheCoinsEarnedAndTheTitleFollowsTheWorkLevel()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		WorkScreenHandler work = MainScriptReference.instance.workScreenHandler;
		game.Run("press BottomBarController.WorkScreen");
		Assert.Equal("L1", work.userLevelInfosprite.spriteName);

		// A shift lasts 480 minutes; as with sleep, the first reading may already be 479.
		string started = game.Run("press WorkScreenHandler.WorkBtnPressed");
		Assert.True(user.Working);
		Assert.Contains("[label] workLabel: Finish Work", started);
		int left = Minutes(work.timerLabel);
		Assert.InRange(left, 479, 480);
		game.Run("wait 60");
		Assert.Equal(left - 1, Minutes(work.timerLabel));
		// Working disables Rest but not Shop.
		Assert.Contains("[refused] RestBtn is disabled", game.Run("click RestBtn"));
		Assert.Contains("[shown] ShopScreen", game.Run("click ShopBtn"));
		game.Run("click WorkBtn");

		// The start is moved 2 h back and experience set to 1500 on the server, then work is
		// stopped. That shows 60 coins earned and the Go To Work label, and after switching tabs
		// the title sprite moves from L1 to L2.
		GameStore.UpdateUser(user.Id, u => { u.WorkStart = u.WorkStart.AddHours(-2); u.Experience = 1500; });
		string stopped = game.Run("press WorkScreenHandler.WorkBtnPressed");
		Assert.False(user.Working);
		Assert.Contains("[shown] workFinishedPopUp", stopped);
		Assert.Contains("[label] coinLabel: 60", stopped);
		Assert.Contains("[label] workLabel: Go To Work", stopped);
		Assert.True(Tab("RestBtn").enabled);
		Assert.Contains("[hidden] workFinishedPopUp", game.Run("press WorkScreenHandler.CloseBtnPressed"));
		game.Run("press BottomBarController.HomeScreen");
		game.Run("press BottomBarController.WorkScreen");
		Assert.Equal("L2", work.userLevelInfosprite.spriteName);
	}

	[Fact]
	public void StoppingWorkTheServerRefusesShowsItsMessageAndAShiftOverAtLogInIsStopped()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.WorkScreen");
		game.Run("press WorkScreenHandler.WorkBtnPressed");
		// The server no longer marks the user as working, so stopping is refused with its message
		// and the label still says Finish Work.
		GameStore.UpdateUser(user.Id, u => u.Working = false);
		Assert.Contains("[alert] : you are not working", game.Run("press WorkScreenHandler.WorkBtnPressed"));
		Assert.Equal("Finish Work", MainScriptReference.instance.workScreenHandler.workLabel.text);

		// A shift started 9 h ago is over at log-in. It is stopped and paid as 8 hours at 20 each,
		// adding 160 to the 500.
		GameUser late = User(u => { u.Working = true; u.WorkStart = DateTime.UtcNow.AddHours(-9); });
		GameHost.LogIn(late);
		Assert.False(late.Working);
		Assert.Equal(500 + 8 * 20, late.Coins);
		Assert.Equal("160", MainScriptReference.instance.workScreenHandler.coinLabel.text);
		Assert.True(Tab("EatBtn").enabled);
	}

	[Fact]
	public void SoundAndMusicTogglesAreStoredAndMuteTheClickSoundAndTheMusicAlsoAfterARestart()
	{
		Session game = GameHost.LogIn(GameHost.NewUser());
		game.Run("press BottomBarController.SettingScreen");
		AudioSource music = GameObject.Find("Audio-BGMusic").GetComponent<AudioSource>();
		Assert.False(music.mute);
		// While sound is on, a click sound creates an audio object; once muted,
		// CreatePlayAudioObject returns null.
		Assert.NotNull(AudioHelper.CreatePlayAudioObject(BaseManager.instance.sfxBtnClick));

		// The toggles store 0 under Sound and Music, whose unset default the test reads as 1.
		game.Run("click soundToggle");
		game.Run("click musicToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		Assert.True(music.mute);
		Assert.Null(AudioHelper.CreatePlayAudioObject(BaseManager.instance.sfxBtnClick));

		// A restart on the same folder keeps both toggles off and the music and click sound muted.
		GameHost.Start(Application.persistentDataPath);
		Assert.Equal(3, Application.loadedLevel);
		SettingScreenHandler settings = MainScriptReference.instance.settingScreenHandler;
		Assert.True(GameObject.Find("Audio-BGMusic").GetComponent<AudioSource>().mute);
		Assert.False(settings.soundToggle.value);
		Assert.False(settings.musicToggle.value);
		Assert.Null(AudioHelper.CreatePlayAudioObject(BaseManager.instance.sfxBtnClick));
	}

	[Fact]
	public void ContactSendsTheDescriptionAndShowsTheConfirmationOrTheServersMessage()
	{
		Session game = GameHost.LogIn(GameHost.NewUser());
		game.Run("press BottomBarController.SettingScreen");
		game.Run("press SettingScreenHandler.ContactButtonPressed");
		// An empty description is refused with an alert. Typed text is sent, and the confirmation
		// shows.
		Assert.Contains("[alert] : please describe your request", game.Run("press SettingScreenHandler.ContactScreenSubmitButtonPressed"));
		game.Run("type contactDescription The bars do not fill");
		Assert.Contains("[shown] contactScreenConfirmationPopUp", game.Run("press SettingScreenHandler.ContactScreenSubmitButtonPressed"));
		Assert.Contains("[shown] SettingScreen", game.Run("press SettingScreenHandler.ContactScreenCloseButtonPressed"));
	}

	[Fact]
	public void ChangedPasswordIsTheOneLogInTakes()
	{
		GameUser user = GameHost.NewUser("secret1");
		Session game = GameHost.LogIn(user);
		game.Run("press BottomBarController.SettingScreen");
		game.Run("press SettingScreenHandler.ChangePasswordClicked");
		game.Run("type oldPassword secret1");
		game.Run("type newPassword secret2");
		game.Run("type confirmNewPassword secret2");
		Assert.Contains("[shown] PasswordPopUp", game.Run("press SettingScreenHandler.PasswordSubmitButtonPressed"));
		Assert.True(MainScriptReference.instance.settingScreenHandler.passwordScreenSuccessLabel.activeSelf);
		Assert.Contains("[shown] SettingScreen", game.Run("press SettingScreenHandler.PasswordCloseButtonPressed"));

		// A fresh data folder starts at the log-in screen, and the old password leaves it on level
		// 1. user reads the stored record, as the final Password check shows, so GameHost.LogIn
		// types the changed password.
		game = GameHost.Start();
		game.Run("type userfield " + user.Name);
		game.Run("type passfield secret1");
		game.Run("press LoginHandlerScript.LogIn");
		Assert.Equal(1, Application.loadedLevel);
		GameHost.LogIn(user);
		Assert.Equal("secret2", user.Password);
	}

	[Fact]
	public void PasswordChangeNeedsAllThreeMatchingSixCharactersAndTheRightOldPassword()
	{
		GameUser user = GameHost.NewUser("secret1");
		Session game = GameHost.LogIn(user);
		SettingScreenHandler settings = MainScriptReference.instance.settingScreenHandler;
		game.Run("press BottomBarController.SettingScreen");
		game.Run("press SettingScreenHandler.ChangePasswordClicked");
		// What the submit showed: the popup saying failed or changed, the too-short sign, and whether a request went out.
		Func<string, string, string, string> submit = (oldPw, newPw, confirm) => {
			game.Run("type oldPassword " + oldPw);
			game.Run("type newPassword " + newPw);
			game.Run("type confirmNewPassword " + confirm);
			string said = game.Run("press SettingScreenHandler.PasswordSubmitButtonPressed");
			// A closed popup means the client rejected the input itself: "short" when the invalid
			// sign shows, otherwise "none". An open popup reads "changed" or "failed".
			string result = !settings.PasswordPopUp.activeSelf ? (settings.changePasswordInvalidSprite.activeSelf ? "short" : "none")
				: settings.passwordScreenSuccessLabel.activeSelf ? "changed" : "failed";
			if (settings.PasswordPopUp.activeSelf) game.Run("press SettingScreenHandler.PasswordCloseButtonPressed");
			return result + (said.Contains("[progress]") ? " sent" : "");
		};
		// An empty old password and mismatched new ones fail with no request. Five characters show
		// the too-short sign, and a wrong old password is sent and fails, clearing the fields. Six
		// matching characters are accepted.
		Assert.Equal("failed", submit("", "secret2", "secret2"));
		Assert.Equal("failed", submit("secret1", "secret2", "secret3"));
		Assert.Equal("short", submit("secret1", "abcde", "abcde"));
		Assert.Equal("failed sent", submit("wrong1", "secret2", "secret2"));
		Assert.Equal("", settings.oldPassword.value);
		Assert.True(settings.PasswordScreen.activeSelf);
		Assert.Equal("secret1", user.Password);
		Assert.Equal("changed sent", submit("secret1", "abcdef", "abcdef"));
		Assert.Equal("abcdef", user.Password);
	}

	[Fact]
	public void ResetAsksThenResetsTheCharacterAndPutsTheBareSkinBack()
	{
		// Experience 1500 is level 6 and shorts are at level 2. Clearing the stored image lets the
		// test see that reset writes a new one.
		GameUser user = User(u => { u.Experience = 1500; u.Accessories["shorts"] = 2; });
		Session game = GameHost.LogIn(user);
		Material skin = CharacterManager.instance.skinMeshRenderer.material;
		Texture before = skin.mainTexture;
		GameStore.UpdateUser(user.Id, u => u.Image = null);
		game.Run("press BottomBarController.SettingScreen");
		Assert.Contains("[shown] resetPanel", game.Run("press SettingScreenHandler.ResetUser"));
		Assert.Contains("[hidden] resetPanel", game.Run("press SettingScreenHandler.ResetNoPressed"));
		Assert.Equal(6, Tables.Level(user.Experience));

		game.Run("press SettingScreenHandler.ResetUser");
		// Reset brings experience to 0 (level 1) and shorts to 0, stores a skin image, swaps the
		// texture and enables the top-down camera.
		string reset = game.Run("press SettingScreenHandler.ResetYesPressed");
		Assert.Contains("[alert] : Character has been Reset !", reset);
		Assert.Equal("1", MainScriptReference.instance.topPanelMover.LevelValueLabel.text);
		Assert.Equal(0, user.Experience);
		Assert.Equal(0, user.Accessories["shorts"]);
		Assert.NotNull(user.Image);
		Assert.NotSame(before, skin.mainTexture);
		Assert.True(MainScriptReference.instance.topDownCam.enabled);
	}

	[Fact]
	public void HungerRemindersAreScheduledOnTheFirstStartAfterSignUpAndAfterEachMeal()
	{
		string name = "n" + Guid.NewGuid().ToString("N").Substring(0, 10);
		Session game = GameHost.Start();
		game.Run("press LoginHandlerScript.CreateAccount");
		// Creation and the tutorials end at level 3 with four hunger reminders at 149, 239, 1439
		// and 2879 minutes, and the newUser flag removed.
		AccountTests.CreateAccount(game, name, "M", "Mid", "Face1", name + "@example.com", "secret1");
		AccountTests.Tutorials(game);
		Assert.Equal(3, Application.loadedLevel);
		string[] reminders = { "149 minutes", "239 minutes", "1439 minutes", "2879 minutes" };
		Assert.Equal(reminders.Select(d => "You need to eat!|Eat Something! Feed the Temple!|" + d), ELANNotification.Sent);
		Assert.False(PlayerPrefs.HasKey("newUser"));

		// The next start sends no reminder. Eating a meal sends four reminders again and cancels
		// four.
		game = GameHost.Start(Application.persistentDataPath);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(ELANNotification.Sent);

		game.Run("press BottomBarController.EatScreen");
		game.Run("press EatScreenHandler.HitM1Btn");
		game.Run("press EatScreenHandler.EatNowBtn");
		Assert.Equal(4, ELANNotification.Sent.Count(n => n.StartsWith("You need to eat!|")));
		Assert.Equal(4, ELANNotification.Cancelled.Count);
	}

	[Fact]
	public void ComingBackFromTheBackgroundRefreshesTheUserWithoutAProgressDialog()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.LogIn(user);
		// Coins changed on the server show after pause and resume, without a progress dialog.
		GameStore.UpdateUser(user.Id, u => u.Coins = 1234);
		game.Run("pause");
		string back = game.Run("resume");
		Assert.Contains("[label] CoinLabel: 1234", back);
		Assert.DoesNotContain("[progress]", back);
	}
}
