/*
 * xUnit tests that play the game through Session commands (type, press, center, wait, look, key)
 * and check what each Run printed, along with Application.loadedLevel, UserInfoDetailC,
 * PlayerPrefs, saved files and the users in GameHost.Store. The helpers walk fixed screen paths:
 * CreateAccount from Name Your Champion to the Create Account form, Tutorials through the tutorial
 * panels to level 3, and LogOut through Settings. RedJpeg and WearsRedSkin give a skin image that
 * can be recognised on the character afterwards. The Facebook tests first clear the shared
 * FacebookId from every stored user under GameStore.Sync, so each one starts with no user holding
 * it.
 */
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

public class AccountTests
{
	/// <summary>
	/// The Facebook id the two Facebook tests clear from the store before use and then look up with
	/// ByFacebookId.
	/// </summary>
	const string FacebookId = "100000000000001";

	/// <summary>
	/// Where a downloaded skin is saved; its presence shows whether log-in stored the user's image.
	/// </summary>
	static string SkinFile { get { return Path.Combine(Application.persistentDataPath, "CharacterSkin.jpg"); } }

	/// <summary>Name Your Champion through Face Type, then the Create Account form; ends on Tutorial1 when accepted.</summary>
	internal static void CreateAccount(Session game, string name, string gender, string skin, string face, string email, string password)
	{
		// Each press works only on the screen the previous step opened, so the order matters.
		game.Run("type userName " + name);
		game.Run("press NameUrChampScript.OnContinue");
		game.Run("press GenderSelector." + (gender == "F" ? "FemaleSelected" : "MaleSelected"));
		game.Run("press GenderSelector.SkinPanel");
		game.Run("press SkinSelector.SkinSelection" + skin);
		game.Run("press SkinSelector.Continue");
		// The face object is centred by name; Face3 ends up as stored Head 3 and an active Head3
		// on the character.
		game.Run("center " + face);
		game.Run("press SelectFaceScreenScript.OnClickContinue");
		// With email null the helper stops at the Create Account form, so the caller can fill it
		// with bad entries, or so a Facebook user whose record has an email goes on without it.
		if (email == null) return;
		game.Run("type email " + email);
		game.Run("type password " + password);
		game.Run("press CreateAccountScript.Continue");
	}

	internal static string Tutorials(Session game)
	{
		string shown = "";
		// Output of every press is joined so the caller can find a [shown] line from any step; the
		// last press reaches level 3.
		foreach (string n in new[] { "1", "2", "3", "5", "6", "7", "8", "10" })
			shown += game.Run("press LoginHandlerScript.Tutorial" + n);
		return shown;
	}

	static string LogOut(Session game)
	{
		game.Run("press BottomBarController.SettingScreen");
		game.Run("press SettingScreenHandler.LogoutButtonPressed");
		// Only the confirm press's output is returned, since that is where the Login Screen shows.
		return game.Run("press SettingScreenHandler.LogoutYesPressed");
	}

	internal static byte[] RedJpeg()
	{
		// An 8x8 all-red texture; JPEG is lossy, so WearsRedSkin tests ranges rather than exact 1
		// and 0.
		Texture2D red = new Texture2D(8, 8);
		Color[] pixels = new Color[64];
		for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(1, 0, 0);
		red.SetPixels(pixels);
		return red.EncodeToJPG();
	}

	internal static bool WearsRedSkin()
	{
		// Samples the first pixel of the body's main texture; r above 0.8 with g below 0.2 still
		// counts as red after compression.
		Color c = ((Texture2D)CharacterManager.instance.skinMeshRenderer.material.mainTexture).GetPixels()[0];
		return c.r > 0.8f && c.g < 0.2f;
	}

	[Fact]
	public void StartWithNoSavedUserOpensTheLogInScreen()
	{
		// No saved data path is given, so start ends on the log-in screen at level 1.
		Session game = GameHost.Start();

		Assert.Equal(1, Application.loadedLevel);
		string screen = game.Run("look");
		Assert.Contains("[panel] Login Screen", screen);
		Assert.Contains("[input] userfield", screen);
		Assert.Contains("LoginHandlerScript.LogIn", screen);
		Assert.True(GameObject.Find("Audio-BGMusic").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void StartWithNoNetworkSaysSoOnTheLoadingScreen()
	{
		// Offline, the game stays on the loading level and only raises the network alert.
		GameHost.Start(offline: true);

		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(": Please Check Your Network Connection!", EtceteraAndroid.LastAlert);
	}

	[Fact]
	public void LogInDownloadsTheSkinOpensTheHomeScreenAndTheNextStartLogsInBySelf()
	{
		GameUser user = GameHost.NewUser("pa$$w0rd!", "F");
		// Skin 3 and Head 2 are set before log-in so both the download and the restored user_head
		// "2" can be checked.
		GameStore.UpdateUser(user.Id, u => { u.Image = RedJpeg(); u.Skin = 3; u.Head = 2; });
		Session game = GameHost.LogIn(user);

		Assert.Contains("[panel] HomeScreen", game.Run("look"));
		Assert.Equal(user.Name, UserInfoDetailC.user_name);
		Assert.True(File.Exists(SkinFile));
		Assert.Equal("Female", CharacterManager.instance.character.name);
		Assert.True(WearsRedSkin());

		// Restarting with the saved data path skips log-in and opens level 3 directly.
		GameHost.Start(Application.persistentDataPath);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(user.Name, UserInfoDetailC.user_name);
		Assert.Equal("2", UserInfoDetailC.user_head);
	}

	[Fact]
	public void ASkinDownloadThatFailsAtLogInSavesNothingAndTheNextTryTakesTheSkin()
	{
		GameUser user = GameHost.NewUser();
		GameStore.UpdateUser(user.Id, u => u.Image = RedJpeg());
		Session game = GameHost.Start();
		// The image is gone from the server by the time the game fetches it.
		WWW.Log = (url, form) => { if (url.Contains("/images/")) GameStore.UpdateUser(user.Id, u => u.Image = null); };
		try
		{
			game.Run("type userfield " + user.Name);
			game.Run("type passfield " + user.Password);
			Assert.Contains("[alert] : Please Check Your Network Connection!", game.Run("press LoginHandlerScript.LogIn"));
		}
		finally
		{
			WWW.Log = null;
		}
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(File.Exists(SkinFile));

		// The log-in fields still hold their text, so a second press retries with the restored
		// image.
		GameStore.UpdateUser(user.Id, u => u.Image = RedJpeg());
		game.Run("press LoginHandlerScript.LogIn");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(WearsRedSkin());
	}

	[Fact]
	public void AStartWithASavedUserTheServerNoLongerKnowsOpensTheLogInScreenAndTheNextUserGetsItsOwnSkin()
	{
		GameUser gone = GameHost.NewUser(), next = GameHost.NewUser();
		// The first user gets a non-red image, so a red skin later proves the next user did not
		// keep the old file.
		GameStore.UpdateUser(gone.Id, u => u.Image = new Texture2D(8, 8).EncodeToJPG());
		GameStore.UpdateUser(next.Id, u => u.Image = RedJpeg());
		GameHost.LogIn(gone);
		Assert.True(File.Exists(SkinFile));
		// Renaming the id leaves the saved user unknown to the server on the next start.
		GameStore.UpdateUser(gone.Id, u => u.Id = "gone" + u.Id);

		Session game = GameHost.Start(Application.persistentDataPath);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(": unknown user", EtceteraAndroid.LastAlert);
		game.Run("type userfield " + next.Name);
		game.Run("type passfield " + next.Password);
		game.Run("press LoginHandlerScript.LogIn");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(WearsRedSkin());
	}

	[Fact]
	public void EmptyOrBlankLogInShowsTheInvalidSpriteForTwoSeconds()
	{
		Session game = GameHost.Start();

		// Each command also runs 0.2 s of frames after it.
		Assert.Contains("[shown] invalidSprite", game.Run("press LoginHandlerScript.LogIn"));
		// Cumulative time: the press runs 0.2 s, wait 1.4 brings it to 1.8 s and still shown, wait
		// 0.1 adds 0.3 s to 2.1 s and the sprite hides.
		Assert.DoesNotContain("invalidSprite", game.Run("wait 1.4"));
		Assert.Contains("[hidden] invalidSprite", game.Run("wait 0.1"));

		// A username of spaces counts as blank: the sprite shows, no alert is raised and the level
		// stays 1.
		game.Run("type userfield   ");
		game.Run("type passfield secret1");
		Assert.Contains("[shown] invalidSprite", game.Run("press LoginHandlerScript.LogIn"));
		Assert.Contains("[hidden] invalidSprite", game.Run("wait 2.1"));
		Assert.Null(EtceteraAndroid.LastAlert);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void WrongPasswordOrUnknownNameShowsPleaseTryAgain()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.Start();

		// Right name with wrong password, then unknown name with right password; both get the same
		// message.
		foreach (string[] entry in new[] { new[] { user.Name, "wrong1" }, new[] { "nobody" + user.Name, user.Password } }) {
			EtceteraAndroid.LastAlert = null;
			game.Run("type userfield " + entry[0]);
			game.Run("type passfield " + entry[1]);
			Assert.Contains("Please try again", game.Run("press LoginHandlerScript.LogIn"));
			Assert.Equal(1, Application.loadedLevel);
		}
		// No failed attempt leaves a saved user id behind.
		Assert.False(PlayerPrefs.HasKey("user_id"));
	}

	[Fact]
	public void CreateAccountStoresTheChampionAndShowsTheChosenCharacter()
	{
		Session game = GameHost.Start();
		// A fresh random name keeps the account from colliding with users already in the store.
		string name = "c" + System.Guid.NewGuid().ToString("N").Substring(0, 10);

		game.Run("press LoginHandlerScript.CreateAccount");
		Assert.Contains("[panel] Name Your Champion Panel", game.Run("look"));
		CreateAccount(game, name, "F", "Mid", "Face3", name + "@example.com", "secret1");
		Assert.Contains("[panel] Tutorial1", game.Run("look"));
		GameUser stored = GameHost.Store.ByName(name);
		// The chosen Mid skin is stored as 2 and Face3 as head 3.
		Assert.Equal(new object[] { "F", 2, 3, name + "@example.com" }, new object[] { stored.Gender, stored.Skin, stored.Head, stored.Email });

		Assert.Contains("[shown] Tutorial10", Tutorials(game));
		Assert.Equal(3, Application.loadedLevel);
		GameObject character = CharacterManager.instance.character;
		Assert.Equal("Female", character.name);
		// Only the chosen head is active, and the body's texture is named after the stored skin,
		// 2.
		Assert.True(character.transform.Find("F_CHAR_Reference/Head3").gameObject.activeSelf);
		Assert.False(character.transform.Find("F_CHAR_Reference/Head1").gameObject.activeSelf);
		Assert.Equal("2", CharacterManager.instance.skinMeshRenderer.material.mainTexture.name);
	}

	[Fact]
	public void NameYourChampionRefusesBlankOrSpacedNamesAndTakenOnes()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.Start();
		game.Run("press LoginHandlerScript.CreateAccount");

		// Empty, spaces-only and space-inside names; OnChaging is pressed between tries so the
		// next refusal prints a new [shown] line.
		foreach (string name in new[] { "", "   ", "my champ" }) {
			game.Run("type userName " + name);
			Assert.Contains("[shown] invalid", game.Run("press NameUrChampScript.OnContinue"));
			game.Run("press NameUrChampScript.OnChaging");
		}
		game.Run("type userName " + user.Name);
		string taken = game.Run("press NameUrChampScript.OnContinue");
		Assert.Contains("[shown] taken", taken);
		// A taken name must not advance to the gender step.
		Assert.DoesNotContain("[shown] Gender Panel", taken);
	}

	[Fact]
	public void CreateAccountRefusesABadEmailOrBlankPasswordWithInvalidEntry()
	{
		Session game = GameHost.Start();
		string name = "c" + System.Guid.NewGuid().ToString("N").Substring(0, 10);
		game.Run("press LoginHandlerScript.CreateAccount");
		CreateAccount(game, name, "M", "Light", "Face1", null, null);

		// Missing @, a domain with no dot, a space in the address, and a blank password.
		foreach (string[] entry in new[] { new[] { "notanemail", "secret1" }, new[] { "a@b", "secret1" }, new[] { "a b@example.com", "secret1" }, new[] { name + "@example.com", " " } }) {
			EtceteraAndroid.LastAlert = null;
			game.Run("type email " + entry[0]);
			game.Run("type password " + entry[1]);
			Assert.Contains("Invalid Entry", game.Run("press CreateAccountScript.Continue"));
		}
		Assert.Contains("[panel] Create Account", game.Run("look"));
		// No refused entry reaches the store.
		Assert.Null(GameHost.Store.ByName(name));
	}

	[Fact]
	public void SignUpThenLogInAcceptsTheSamePasswordAndRefusesAnother()
	{
		Session game = GameHost.Start();
		string name = "c" + System.Guid.NewGuid().ToString("N").Substring(0, 10);
		game.Run("press LoginHandlerScript.CreateAccount");
		CreateAccount(game, name, "M", "Dark", "Face2", name + "@example.com", "s3cret!");

		// A new session logs in with the account just made.
		game = GameHost.Start();
		game.Run("type userfield " + name);
		game.Run("type passfield s3cret");
		// The password without its last character is refused, so the full string is compared.
		Assert.Contains("Please try again", game.Run("press LoginHandlerScript.LogIn"));
		game.Run("type passfield s3cret!");
		game.Run("press LoginHandlerScript.LogIn");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(name, UserInfoDetailC.user_name);
		// The Dark skin chosen at sign-up comes back as "3".
		Assert.Equal("3", UserInfoDetailC.user_skin);
	}

	[Fact]
	public void FacebookLogInTakesANewUserThroughTheCreateAccountPanelsAndOpensTheGameForAKnownOne()
	{
		lock (GameStore.Sync)
			foreach (GameUser u in GameHost.Store.Users)
				if (u.FacebookId == FacebookId) u.FacebookId = "gone";
		Session game = GameHost.Start();
		string name = "f" + System.Guid.NewGuid().ToString("N").Substring(0, 10);

		game.Run("press FacebookHandler.LoginBtnPressed");
		Assert.Contains("[panel] Name Your Champion Panel", game.Run("look"));
		CreateAccount(game, name, "F", "Dark", "Face2", name + "@example.com", "fbpass1");
		GameUser stored = GameHost.Store.ByFacebookId(FacebookId);
		// The stored record carries the form's values: Dark becomes skin 3 and Face2 head 2.
		Assert.Equal(new object[] { name, name + "@example.com", "fbpass1", "F", 3, 2 },
			new object[] { stored.Name, stored.Email, stored.Password, stored.Gender, stored.Skin, stored.Head });
		Tutorials(game);
		Assert.Equal(3, Application.loadedLevel);

		// A known Facebook id opens level 3 straight away, with no account panels.
		game = GameHost.Start();
		game.Run("press FacebookHandler.LoginBtnPressed");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(name, UserInfoDetailC.user_name);
		Assert.Equal("Female", CharacterManager.instance.character.name);
	}

	[Fact]
	public void FacebookUserWithAnEmailSkipsTheCreateAccountForm()
	{
		lock (GameStore.Sync) {
			foreach (GameUser u in GameHost.Store.Users)
				if (u.FacebookId == FacebookId) u.FacebookId = "gone";
			// A user holding the id already has an email and password, so only the name comes from
			// the panels.
			GameHost.Store.Add(new GameUser { FacebookId = FacebookId, Email = "fb@example.com", Password = "keep1" });
		}
		Session game = GameHost.Start();
		string name = "f" + System.Guid.NewGuid().ToString("N").Substring(0, 10);

		game.Run("press FacebookHandler.LoginBtnPressed");
		CreateAccount(game, name, "M", "Light", "Face1", null, null);
		Assert.Contains("[panel] Tutorial1", game.Run("look"));
		GameUser stored = GameHost.Store.ByFacebookId(FacebookId);
		Assert.Equal(new[] { name, "fb@example.com", "keep1" }, new[] { stored.Name, stored.Email, stored.Password });
	}

	[Fact]
	public void ForgotPasswordConfirmsAKnownNameOrEmailAndCloseGoesBackToLogIn()
	{
		GameUser user = GameHost.NewUser();
		Session game = GameHost.Start();

		// A known user is found by name and then by email.
		foreach (string entry in new[] { "username " + user.Name, "email " + user.Email }) {
			game.Run("press LoginHandlerScript.ForgotPassword");
			Assert.Contains("[panel] Forgot Password Screen", game.Run("look"));
			game.Run("type " + entry);
			Assert.Contains("[shown] Confirm", game.Run("press ForgotPassWordScript.OnSubmit"));
			Assert.Contains("[shown] Login Screen", game.Run("press ForgotPassWordScript.OnCloseConfirm"));
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact]
	public void ForgotPasswordShowsUnableForUnknownOrEmptyEntriesAndEscapeGoesBackToLogIn()
	{
		Session game = GameHost.Start();
		game.Run("press LoginHandlerScript.ForgotPassword");

		// Blank name, unknown name, unknown email and a malformed email all show Unable.
		foreach (string entry in new[] { "username  ", "username nobody" + System.Guid.NewGuid().ToString("N"), "email nobody@nowhere.example", "email not-an-email" }) {
			game.Run("type " + entry);
			Assert.Contains("[shown] Unable", game.Run("press ForgotPassWordScript.OnSubmit"));
			Assert.Contains("[hidden] Unable", game.Run("press ForgotPassWordScript.OnCloseUnable"));
		}
		Assert.Contains("[shown] Unable", game.Run("press ForgotPassWordScript.OnSubmit"));
		// The forgot-password screen is level 2; Escape goes back to level 1.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("[shown] Login Screen", game.Run("key Escape"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LogOutOpensTheLogInScreenStopsTheOldChecksAndTheNextStartStaysThere()
	{
		GameUser user = GameHost.NewUser();
		// Coins and muscle points set on the server so the top panel can be checked after logging
		// back in.
		GameStore.UpdateUser(user.Id, u => { u.Coins = 321; u.MusclePoints["abs"] = 96; });
		Session game = GameHost.LogIn(user);

		// Past the 85 s and 100 s background checks, in the game and on the log-in screen.
		string run = game.Run("wait 110");
		// run gathers every output so one check finds any exception from the background checks.
		Assert.Contains("[shown] Login Screen", run += LogOut(game));
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("user_id"));
		// More time on the log-in screen, past the checks again.
		run += game.Run("wait 130");
		game.Run("type userfield " + user.Name);
		game.Run("type passfield " + user.Password);
		run += game.Run("press LoginHandlerScript.LogIn");
		Assert.Equal(3, Application.loadedLevel);
		Assert.DoesNotContain("[exception]", run);
		TopPanelMover top = MainScriptReference.instance.topPanelMover;
		Assert.Equal("321", top.CoinLabel.text);
		Assert.Equal("13", top.StrengthLabel.text);
		Assert.Equal("1", top.LevelValueLabel.text);

		// After log-out, a restart with the saved data path stays on the log-in screen.
		LogOut(game);
		game = GameHost.Start(Application.persistentDataPath);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SecondAccountInOneRunGetsItsOwnCharacterSkinAndMuscles()
	{
		// Different genders and passwords so each user's character can be told apart.
		GameUser first = GameHost.NewUser("secret1", "M"), second = GameHost.NewUser("secret2", "F");
		GameStore.UpdateUser(first.Id, u => u.Image = RedJpeg());
		Session game = GameHost.LogIn(first);
		Assert.True(WearsRedSkin());
		LogOut(game);

		game.Run("type userfield " + second.Name);
		game.Run("type passfield secret2");
		game.Run("press LoginHandlerScript.LogIn");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(second.Name, UserInfoDetailC.user_name);
		SkinnedMeshRenderer body = CharacterManager.instance.skinMeshRenderer;
		Assert.Equal("Female", CharacterManager.instance.character.name);
		// The second user does not keep the first user's red skin.
		Assert.False(WearsRedSkin());
		Assert.NotNull(body.material.GetTexture("_BumpMap"));
		// Pecs (female blend shape 6) at level 5 after training: the weight follows on the Train screen.
		Assert.Equal(4f, body.GetBlendShapeWeight(6));
		// Raising pecs to 200 and opening Train moves the blend shape weight from 4 to 12.
		GameStore.UpdateUser(second.Id, u => u.MusclePoints["pecs"] = 200);
		game.Run("press BottomBarController.TrainScreen");
		Assert.Equal(12f, body.GetBlendShapeWeight(6));
	}
}
