// Stand-in for the game's server: user/post (accounts, user details, hunger, restore/revive) and user/checkusernameexist.
namespace GameServer;

public static class UserActions
{
	public static Obj Handle(GameStore store, Fields f)
	{
		DateTime now = DateTime.UtcNow;
		switch (f["action"]) {
		case "zymmeLogin": return Login(store, f);
		case "zymmeSignup": return SignUp(store, f, now);
		case "forgotPassword": return ForgotPassword(store, f);
		case "sendContact": return f["description"].Trim() == "" ? Reply.Error("1", "please describe your request") : Reply.Error("0", "thank you, we will get back to you");
		case "zymmefacebooklogin": return FacebookLogin(store, f);
		case "updateFacebookDetail": return UpdateFacebookDetail(store, f, now);
		}
		GameUser user = store.ById(f["user_id"]);
		if (user == null)
			// checkHungerValue reads "1" as 48 h starving, so an unknown user gets "2" there (nothing happens).
			return Reply.Error(f["action"] == "checkHungerValue" ? "2" : "1", Reply.UnknownUser);
		switch (f["action"]) {
		case "userInfoDetail": return Reply.Ok(InfoDetail(user, now));
		case "userMuscleDetail": return Reply.Ok(MuscleDetail(user));
		case "accountInfo": return AccountInfo(user, now);
		case "zymmeAchievement": return Reply.Top("0", "success", new Obj { ["achievementData"] = Achievements(user) });
		case "checkHungerValue": return CheckHunger(user, now);
		case "restoreRevive": return RestoreRevive(user, f, now);
		case "changePassword": return ChangePassword(user, f, now);
		case "zymmeReset": return Reset(user, now);
		case "userHungerPushDetail":
		case "updateHungerPushDetail": return Reply.Ok(PushTimes(user));
		}
		return Reply.Error("1", "unknown action");
	}

	/// <summary>user/checkusernameexist: "1" when the name is taken.</summary>
	public static Obj CheckName(GameStore store, Fields f)
	{
		if (f["name"].Trim() == "")
			return Reply.Error("1", "please enter a name");
		return store.ByName(f["name"]) != null ? Reply.Error("1", "username already exists") : Reply.Error("0", "username available");
	}

	#region accounts
	static Obj Identity(GameUser u) => new() {
		["id"] = u.Id, ["email"] = u.Email, ["name"] = u.Name, ["gender"] = u.Gender, ["skin"] = Reply.S(u.Skin), ["head"] = Reply.S(u.Head)
	};

	static Obj Login(GameStore store, Fields f)
	{
		GameUser user = store.ByName(f["name"]);
		if (user == null)
			return Reply.Error("2", Reply.UnknownUser);
		if (user.Password != f["password"])
			return Reply.Error("1", "wrong password");
		return Reply.Top("0", "login successful", Identity(user));
	}

	static void SetLook(GameUser u, string gender, int skin, int head)
	{
		u.Gender = gender == "F" ? "F" : "M";
		u.Skin = Math.Clamp(skin, 1, 3);
		u.Head = Math.Clamp(head, 1, 3);
	}

	static Obj SignUp(GameStore store, Fields f, DateTime now)
	{
		if (f["name"].Trim() == "" || f["password"] == "")
			return Reply.Error("1", "name and password are required");
		if (store.ByName(f["name"]) != null)
			return Reply.Error("1", "username already exists");
		var user = new GameUser { Name = f["name"].Trim(), Email = f["email"].Trim(), Password = f["password"] };
		SetLook(user, f["gender"], f.Int("skin", 1), f.Int("head", 1));
		store.Add(user);
		return Reply.Top("0", "signup successful", Identity(user));
	}

	static Obj ForgotPassword(GameStore store, Fields f)
	{
		if (f["name"].Trim() == "" && f["email"].Trim() == "")
			return Reply.Error("1", "please enter your user name or email");
		GameUser user = f["name"].Trim() != "" ? store.ByName(f["name"]) : store.ByEmail(f["email"]);
		return user == null ? Reply.Error("2", Reply.UnknownUser) : Reply.Error("0", "your password has been sent to your email");
	}

	static Obj ChangePassword(GameUser user, Fields f, DateTime now)
	{
		if (user.Password != f["oldpassword"])
			return Reply.Error("1", "wrong password");
		if (f["newpassword"].Length < 6)
			return Reply.Error("2", "the new password is too short");
		user.Password = f["newpassword"];
		user.Modified = now;
		return Reply.Error("0", "password changed");
	}

	/// <summary>"2" for an fb id not yet completed with updateFacebookDetail (the client then asks for the details).</summary>
	static Obj FacebookLogin(GameStore store, Fields f)
	{
		string facebookId = f["facebookUserId"].Trim();
		if (facebookId == "")
			return Reply.Error("1", "facebook login failed");
		GameUser user = store.ByFacebookId(facebookId) ?? store.Add(new GameUser { FacebookId = facebookId });
		if (user.Name == "")
			return Reply.Top("2", "new facebook user", new Obj { ["user_id"] = user.Id, ["email"] = user.Email });
		return Reply.Top("0", "login successful", Identity(user));
	}

	static Obj UpdateFacebookDetail(GameStore store, Fields f, DateTime now)
	{
		GameUser user = store.ById(f["user_id"]);
		if (user == null)
			return Reply.Error("1", Reply.UnknownUser);
		string name = f["user_name"].Trim();
		GameUser holder = store.ByName(name);
		if (name == "" || (holder != null && holder != user))
			return Reply.Error("1", "username already exists");
		user.Name = name;
		if (f["facebookUserId"].Trim() != "")
			user.FacebookId = f["facebookUserId"].Trim();
		if (f["user_email"] != "DefaultEmail")
			user.Email = f["user_email"].Trim();
		if (f["user_password"] != "DefaultPassword")
			user.Password = f["user_password"];
		SetLook(user, f["user_gender"], f.Int("user_skin", 1), f.Int("user_head", 1));
		user.Modified = now;
		return Reply.Top("0", "details updated", Identity(user));
	}

	static Obj Reset(GameUser user, DateTime now)
	{
		foreach (string m in Tables.Muscles)
			user.MusclePoints[m] = 0;
		foreach (string a in Tables.Accessories)
			user.Accessories[a] = 0;
		user.Experience = user.Point = 0;
		user.MaxEnergy = 100;
		user.Energy = 80;
		user.Hunger = 80;
		user.LastAte = user.Modified = now;
		user.Sleeping = user.Working = false;
		user.MealLevel = user.SnackLevel = 1;
		user.SlotsUsed.Clear();
		user.ActiveSupplement = "";
		user.MealsEaten = user.Exercises = user.PowerCount = user.EnduranceCount = user.BalancedCount = 0;
		return Reply.Error("0", "character reset");
	}
	#endregion

	#region details
	public static Obj InfoDetail(GameUser u, DateTime now)
	{
		int level = Tables.Level(u.Experience);
		var data = new Obj {
			["user_name"] = u.Name, ["costs_id"] = u.Id,
			["energy"] = Reply.S(u.Energy), ["hunger"] = Reply.S(Tables.Hunger(u, now)), ["strength"] = Reply.S(Tables.Strength(u)),
			["level"] = Reply.S(level), ["costs"] = Reply.S(u.Coins), ["point"] = Reply.S(u.Point),
			["createdDate"] = GameStore.Stamp(u.Created), ["modifiedDate"] = GameStore.Stamp(u.Modified), ["time_stamp"] = GameStore.Stamp(now),
			["hunger_values"] = Reply.S(u.MaxHunger), ["max_energy"] = Reply.S(u.MaxEnergy),
			["max_exp"] = Reply.S(Tables.MaxExp(level)), ["cum_exp"] = Reply.S(Tables.MinExp(level)), ["experience"] = Reply.S(u.Experience),
			["user_skin"] = Reply.S(u.Skin), ["user_gender"] = u.Gender, ["user_head"] = Reply.S(u.Head),
			["work_start_time"] = u.Working ? GameStore.Stamp(u.WorkStart) : GameStore.NoStamp,
			["work_status"] = u.Working ? "1" : "0",
			["work_level"] = Tables.Title(level),
			["work_difference"] = u.Working ? GameStore.Diff(now - u.WorkStart) : GameStore.NoDiff,
			["work_duration"] = "0",
			["sleep_start_timestamp"] = u.Sleeping ? GameStore.Stamp(u.SleepStart) : GameStore.NoStamp,
			["sleep_status"] = u.Sleeping ? "1" : "0",
			["sleep_difference"] = u.Sleeping ? GameStore.Diff(now - u.SleepStart) : GameStore.NoDiff,
			["sleep_duration"] = PlayActions.SleepDuration(u.Sleeping ? u.SleepMinutes : 0),
		};
		Supplement running = Array.Find(Tables.Supplements, s => s.Name == u.ActiveSupplement);
		// diff is the time left; status "0" is running, which the client's minute repeater counts down.
		if (running != null && now < u.SupplementStart.AddHours(running.Hours)) {
			data["supplement"] = new List<Obj> { new() {
				["diff"] = GameStore.Clock(u.SupplementStart.AddHours(running.Hours) - now), ["hours"] = Reply.S(running.Hours),
				["energy"] = Reply.S(running.Energy), ["strength"] = Reply.S(running.Strength),
				["base_max_energy"] = Reply.S(u.MaxEnergy), ["base_energy"] = Reply.S(u.Energy), ["max_energy"] = Reply.S(u.MaxEnergy),
				["name"] = running.Name, ["status"] = "0"
			} };
		}
		return data;
	}

	/// <summary>experience and the 12 muscle_level_* values.</summary>
	public static Obj MuscleDetail(GameUser u)
	{
		var data = new Obj { ["experience"] = Reply.S(u.Experience) };
		foreach (string m in Tables.Muscles)
			data["muscle_level_" + m] = Reply.S(Tables.MuscleLevel(u, m));
		return data;
	}

	static Obj AccountInfo(GameUser u, DateTime now)
	{
		Obj detail = MuscleDetail(u);
		detail["power"] = Reply.S(u.PowerCount);
		detail["endurance"] = Reply.S(u.EnduranceCount);
		detail["balanced"] = Reply.S(u.BalancedCount);
		detail["mealSnackConsume"] = Reply.S(u.MealsEaten);
		int level = Tables.Level(u.Experience);
		return Reply.Top("0", "success", new Obj {
			["UserData"] = new Obj { ["user_name"] = u.Name, ["user_email"] = u.Email },
			["userDetailData"] = detail,
			["workdata"] = new Obj { ["title"] = Tables.Title(level) },
			["costData"] = new Obj {
				["energy"] = Reply.S(u.Energy), ["hunger"] = Reply.S(Tables.Hunger(u, now)), ["strength"] = Reply.S(Tables.Strength(u)),
				["level"] = Reply.S(level), ["costs"] = Reply.S(u.Coins)
			}
		});
	}

	static Obj Achievements(GameUser u)
	{
		int level = Tables.Level(u.Experience);
		int[] muscles = Tables.Muscles.Select(m => Tables.MuscleLevel(u, m)).ToArray();
		string Flag(bool on) => on ? "1" : "0";
		return new Obj {
			["level10"] = Flag(level >= 10), ["level20"] = Flag(level >= 20), ["level30"] = Flag(level >= 30),
			["level40"] = Flag(level >= 40), ["level50"] = Flag(level >= 50),
			["musclegrouplevel10"] = Flag(muscles.Any(l => l >= 10)), ["max_musle_group"] = Flag(muscles.All(l => l >= Tables.MaxMuscleLevel)),
			["supplement50"] = Flag(u.SupplementsUsed >= 50),
			["meals10"] = Flag(u.MealLevel >= 10), ["snacks10"] = Flag(u.SnackLevel >= 10),
			["accessories5"] = Flag(u.Accessories.Values.Any(l => l >= Tables.MaxAccessoryLevel)),
			["ConsumeMeals500"] = Flag(u.MealsEaten >= 500), ["CompleteExercises500"] = Flag(u.Exercises >= 500),
			["coins40000"] = Flag(u.Coins >= 40000)
		};
	}
	#endregion

	#region hunger
	/// <summary>Hours since the last meal: under 24 not starving ("4", "no data found "), then "0" (24 h), "1" (48 h), "3" (revive from 72 h).</summary>
	static Obj CheckHunger(GameUser u, DateTime now)
	{
		double hours = (now - u.LastAte).TotalHours;
		var values = new Obj {
			["cost_to_restore"] = Reply.S(hours >= Tables.RestoreHours ? Tables.RestoreCost48 : Tables.RestoreCost24),
			["cost_to_revive"] = Reply.S(Tables.ReviveCost),
			["24Hour"] = "0", ["48Hour"] = "0"
		};
		if (hours < Tables.StarvingHours)
			return Reply.Top("4", "no data found ", values);
		if (hours < Tables.RestoreHours) {
			values["24Hour"] = "1";
			return Reply.Top("0", "24 hours without food", values);
		}
		if (hours < Tables.ReviveHours) {
			values["48Hour"] = "1";
			return Reply.Top("1", "48 hours without food", values);
		}
		return Reply.Top("3", "revive needed", values);
	}

	/// <summary>type "1" restores (24 h or 48 h), "2" revives; "2" in reply when the coins are short.</summary>
	static Obj RestoreRevive(GameUser u, Fields f, DateTime now)
	{
		string type = f["type"];
		double hours = (now - u.LastAte).TotalHours;
		if (type != "1" && type != "2")
			return Reply.Error("1", "nothing to restore or revive");
		if (hours < Tables.StarvingHours)
			return Reply.Top("1", "you are not starving", new Obj { ["type"] = type });
		if (type == "1" && hours >= Tables.ReviveHours)
			return Reply.Top("1", "too late to restore, revive instead", new Obj { ["type"] = type });
		int cost = type == "2" ? Tables.ReviveCost : hours >= Tables.RestoreHours ? Tables.RestoreCost48 : Tables.RestoreCost24;
		if (u.Coins < cost)
			return Reply.Top("2", Reply.NoCoins, new Obj { ["type"] = type });
		u.Coins -= cost;
		u.LastAte = u.Modified = now;
		u.Hunger = u.MaxHunger;
		if (type == "2")
			u.Energy = u.MaxEnergy;
		return Reply.Top("0", type == "1" ? "restored" : "revived", new Obj { ["type"] = type });
	}

	/// <summary>When the hunger notifications fire, counted from the last meal (UTC).</summary>
	static Obj PushTimes(GameUser u) => new() {
		["t2_30"] = GameStore.Stamp(u.LastAte.AddMinutes(150)), ["t4_0"] = GameStore.Stamp(u.LastAte.AddHours(4)),
		["t5_24"] = GameStore.Stamp(u.LastAte.AddHours(24)), ["t6_48"] = GameStore.Stamp(u.LastAte.AddHours(48))
	};
	#endregion
}
