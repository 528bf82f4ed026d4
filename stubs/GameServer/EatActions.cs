// Stand-in for the game's server: eat/post (meal and snack slots, upgrades, supplements).
namespace GameServer;

public static class EatActions
{
	public static Obj Handle(GameStore store, Fields f)
	{
		DateTime now = DateTime.UtcNow;
		GameUser user = store.ById(f["user_id"]);
		if (user == null)
			return Reply.Error("1", Reply.UnknownUser);
		switch (f["action"]) {
		case "gettingMealSnack": return Reply.Ok(Tables.Slots.Select(s => SlotEntry(user, s, now)).ToList());
		case "useMealSnack": return UseMealSnack(user, f, now);
		case "lockMealSnack": return LockMealSnack(user, f, now);
		case "checkMealSnack": return CheckMealSnack(user, f);
		case "upgradeMealSnack": return UpgradeMealSnack(user, f, now);
		case "getSupplementData":
			return Reply.Ok(Tables.Supplements.Select(s => new Obj {
				["ID"] = s.Id, ["name"] = s.Name, ["cost"] = Reply.S(s.Cost), ["quantity"] = Reply.S(s.Quantity)
			}).ToList());
		case "getSupplementDataByUserId": return Reply.Ok(OwnSupplements(user, now, "difference"));
		case "addSupplementData": return AddSupplement(user, f, now);
		case "useSupplementData": return UseSupplement(user, f, now);
		case "setSupplementStatus":
			if (f["status"] == "0")
				user.ActiveSupplement = "";
			return Reply.Ok(new Obj());
		case "checkSupplementStatus": return Running(user, now) != null ? Reply.Error("0", "supplement running") : Reply.Error("2", "no supplement running");
		}
		return Reply.Error("1", "unknown action");
	}

	#region meals and snacks
	static bool EatenRecently(GameUser u, string slot, DateTime now) =>
		u.SlotsUsed.TryGetValue(slot, out DateTime eaten) && now - eaten < TimeSpan.FromHours(24);

	static Obj SlotEntry(GameUser u, string slot, DateTime now)
	{
		bool used = u.SlotsUsed.TryGetValue(slot, out DateTime eaten);
		return new Obj {
			["difference"] = used ? GameStore.Diff(now - eaten) : GameStore.NoDiff,
			["meal_snack"] = slot,
			["status"] = used ? "1" : "0",
			["date_time_track"] = used ? GameStore.Stamp(eaten) : GameStore.NoStamp,
			["level"] = Reply.S(Tables.FoodLevel(u, slot))
		};
	}

	/// <summary>The food of a slot; its key is "meal" or "snack" (only one of them).</summary>
	static Obj UseMealSnack(GameUser u, Fields f, DateTime now)
	{
		string slot = f["meal_snack"];
		if (!Tables.Slots.Contains(slot))
			return Reply.Error("1", "unknown meal or snack");
		if (EatenRecently(u, slot, now))
			return Reply.Error("1", "this meal is not available yet");
		bool snack = Tables.IsSnack(slot);
		string kind = snack ? "snack" : "meal";
		int level = Tables.FoodLevel(u, slot);
		return Reply.Ok(new Obj {
			[kind] = Tables.FoodName(slot, level), ["level"] = Reply.S(level), ["meal_snack"] = slot, ["cost"] = Reply.S(Tables.FoodCost(snack, level)), ["user_id"] = u.Id,
			[kind + "_hunger"] = Reply.S(Tables.FoodHunger(snack, level)), [kind + "_energy"] = Reply.S(Tables.FoodEnergy(snack, level))
		});
	}

	/// <summary>status "1" eats the slot's food (coins, hunger, energy, last meal); "0" opens the slot again.</summary>
	static Obj LockMealSnack(GameUser u, Fields f, DateTime now)
	{
		string slot = f["meal_snack"];
		if (!Tables.Slots.Contains(slot))
			return Reply.Error("1", "unknown meal or snack");
		bool snack = Tables.IsSnack(slot);
		int level = Tables.FoodLevel(u, slot);
		if (f["status"] == "1") {
			if (EatenRecently(u, slot, now))
				return Reply.Error("1", "this meal is not available yet");
			if (u.Coins < Tables.FoodCost(snack, level))
				return Reply.Error("1", Reply.NoCoins);
			u.Coins -= Tables.FoodCost(snack, level);
			u.Hunger = Math.Min(u.MaxHunger, Tables.Hunger(u, now) + Tables.FoodHunger(snack, level));
			u.Energy = Math.Min(u.MaxEnergy, u.Energy + Tables.FoodEnergy(snack, level));
			u.LastAte = u.Modified = now;
			u.SlotsUsed[slot] = now;
			u.MealsEaten++;
		} else {
			u.SlotsUsed.Remove(slot);
		}
		return Reply.Ok(new Obj {
			["date_time_track"] = u.SlotsUsed.TryGetValue(slot, out DateTime eaten) ? GameStore.Stamp(eaten) : GameStore.NoStamp,
			["status"] = f["status"] == "1" ? "1" : "0", ["level"] = Reply.S(level), ["cost"] = f["status"] == "1" ? Reply.S(Tables.FoodCost(snack, level)) : "0",
			["energy"] = Reply.S(u.Energy), ["hunger"] = Reply.S(Tables.Hunger(u, now))
		});
	}

	/// <summary>The next level of meals (meal=meal1) or snacks (snack=snack1).</summary>
	static Obj CheckMealSnack(GameUser u, Fields f)
	{
		bool snack = f["snack"] != "" && f["snack"] != "0";
		string kind = snack ? "snack" : "meal";
		int next = (snack ? u.SnackLevel : u.MealLevel) + 1;
		if (next > Tables.MaxFoodLevel)
			return Reply.Error("1", "you have reached the highest level");
		return Reply.Ok(new Obj {
			[kind + "_hunger"] = Reply.S(Tables.FoodHunger(snack, next)), [kind + "_energy"] = Reply.S(Tables.FoodEnergy(snack, next)),
			[kind + "_unlock_cost"] = Reply.S(Tables.UpgradeCost(snack, next)), ["level"] = Reply.S(next)
		});
	}

	/// <summary>meal_snack is the kind ("meal" or "snack"); level is the one checkMealSnack offered.</summary>
	static Obj UpgradeMealSnack(GameUser u, Fields f, DateTime now)
	{
		bool snack = f["meal_snack"] == "snack";
		if (!snack && f["meal_snack"] != "meal")
			return Reply.Error("1", "unknown meal or snack");
		int next = (snack ? u.SnackLevel : u.MealLevel) + 1;
		if (next > Tables.MaxFoodLevel || f.Int("level", next) != next)
			return Reply.Error("1", "this level cannot be bought");
		int cost = Tables.UpgradeCost(snack, next);
		if (u.Coins < cost)
			return Reply.Error("1", Reply.NoCoins);
		u.Coins -= cost;
		if (snack)
			u.SnackLevel = next;
		else
			u.MealLevel = next;
		return Reply.Ok(Tables.Slots.Where(s => Tables.IsSnack(s) == snack).Select(s => SlotEntry(u, s, now)).ToList());
	}
	#endregion

	#region supplements
	static Supplement Running(GameUser u, DateTime now)
	{
		Supplement running = Array.Find(Tables.Supplements, s => s.Name == u.ActiveSupplement);
		return running != null && now < u.SupplementStart.AddHours(24) ? running : null;
	}

	/// <summary>The user's supplements; firstKey is "difference" (getSupplementDataByUserId) or "id" (useSupplementData).</summary>
	static List<Obj> OwnSupplements(GameUser u, DateTime now, string firstKey) =>
		Tables.Supplements.Where(s => u.Shots.ContainsKey(s.Name)).Select(s => new Obj {
			[firstKey] = firstKey == "id" ? s.Id : GameStore.Diff(now - u.SupplementTouched[s.Name]),
			["name"] = s.Name, ["cost"] = Reply.S(s.Cost), ["quantity"] = Reply.S(s.Quantity), ["shots"] = Reply.S(u.Shots[s.Name]),
			["user_id"] = u.Id, ["timestamp"] = GameStore.Stamp(u.SupplementTouched[s.Name])
		}).ToList();

	static Obj AddSupplement(GameUser u, Fields f, DateTime now)
	{
		Supplement bought = Array.Find(Tables.Supplements, s => s.Id == f["id"]);
		if (bought == null)
			return Reply.Error("1", "unknown supplement");
		if (u.Coins < bought.Cost)
			return Reply.Error("1", Reply.NoCoins);
		u.Coins -= bought.Cost;
		u.Shots[bought.Name] = u.Shots.GetValueOrDefault(bought.Name) + bought.Quantity;
		u.SupplementTouched[bought.Name] = now;
		return Reply.Ok(new Obj { ["id"] = bought.Id, ["name"] = bought.Name, ["shots"] = Reply.S(u.Shots[bought.Name]), ["costs"] = Reply.S(u.Coins) });
	}

	/// <summary>One supplement per 24 h ("1"); "2" when no shot is left.</summary>
	static Obj UseSupplement(GameUser u, Fields f, DateTime now)
	{
		Supplement taken = Array.Find(Tables.Supplements, s => s.Name == f["name"]);
		if (taken == null || u.Shots.GetValueOrDefault(taken.Name) <= 0)
			return Reply.Error("2", "you have no shots of this supplement");
		if (Running(u, now) != null)
			return Reply.Error("1", "you can only have one supplement within 24 hours");
		u.Shots[taken.Name]--;
		u.SupplementTouched[taken.Name] = now;
		u.SupplementsUsed++;
		u.ActiveSupplement = taken.Name;
		u.SupplementStart = now;
		u.Energy = Math.Min(u.MaxEnergy, u.Energy + taken.Energy);
		return Reply.Ok(OwnSupplements(u, now, "id"));
	}
	#endregion
}
