// Stand-in for the game's server: train/post, sleep/post and work/post.
namespace GameServer;

public static class PlayActions
{
	#region train
	public static Obj Train(GameStore store, Fields f)
	{
		if (f["action"] == "getCardioExe")
			return Reply.Ok(ExerciseList(e => e.Type == "C"));
		GameUser user = store.ById(f["user_id"]);
		if (user == null)
			return Reply.Error("1", Reply.UnknownUser);
		switch (f["action"]) {
		case "getMuscleName":
			return Reply.Ok(Tables.Muscles.Select((m, i) => new Obj { ["muscle_id"] = Reply.S(i + 1), ["muscle_name"] = Capital(m) }).ToList());
		case "getExerciseName":
			// "1" is read as "Not Enough Energy!".
			if (user.Energy < Tables.EnergyCost("N"))
				return Reply.Error("1", "not enough energy");
			string muscle = f["name"].Trim().ToLowerInvariant();
			return Reply.Ok(ExerciseList(e => (e.Type != "C" || e.Name == "run") && e.Muscles.Contains(muscle)));
		case "checkUserPotential": return CheckPotential(user, f);
		case "addUserZymInfo": return AddExercise(user, f);
		}
		return Reply.Error("1", "unknown action");
	}

	static string Capital(string muscle) => char.ToUpperInvariant(muscle[0]) + muscle.Substring(1);

	static List<Obj> ExerciseList(Func<Exercise, bool> which) =>
		Tables.Exercises.Where(which).Select(e => new Obj { ["exe_name"] = e.Name, ["exe_id"] = e.Id, ["type"] = e.Type }).ToList();

	static Obj CheckPotential(GameUser u, Fields f)
	{
		Exercise exercise = Array.Find(Tables.Exercises, e => e.Id == f["exe_id"]);
		if (exercise == null)
			return Reply.Error("1", "unknown exercise");
		int level = Tables.MuscleLevel(u, exercise.Muscles[0]);
		var data = new Obj { ["id"] = exercise.Id, ["exe_id"] = exercise.Id, ["repetition"] = Reply.S(Math.Min(20, 8 + 2 * level)) };
		if (exercise.Type == "W")
			data["weight"] = Reply.S(20 + 10 * level);
		return Reply.Ok(data);
	}

	/// <summary>Logs one exercise: costs energy and a little hunger, gives experience and muscle points.</summary>
	static Obj AddExercise(GameUser u, Fields f)
	{
		Exercise exercise = Array.Find(Tables.Exercises, e => e.Id == f["exe_id"]);
		if (exercise == null)
			return Reply.Error("1", "unknown exercise");
		int cost = Tables.EnergyCost(exercise.Type);
		if (u.Energy < cost)
			return Reply.Error("1", "not enough energy");
		int repetitions = Math.Clamp(f.Int("repetition", 1), 1, 50);
		int added = Tables.ExperienceFor(exercise.Type, repetitions, f.Number("weight"));
		u.Energy -= cost;
		u.Hunger = Math.Max(0, u.Hunger - 2);
		u.Experience += added;
		u.Exercises++;
		if (exercise.Type == "W")
			u.PowerCount++;
		else if (exercise.Type == "C")
			u.EnduranceCount++;
		else
			u.BalancedCount++;
		foreach (string m in exercise.Muscles)
			u.MusclePoints[m] += exercise.Type == "C" ? 5 : repetitions;
		Obj data = UserActions.MuscleDetail(u);
		data["addedExperience"] = Reply.S(added);
		return Reply.Ok(data);
	}
	#endregion

	#region sleep
	/// <summary>"H.MM": the client splits it on '.' into hours and minutes.</summary>
	public static string SleepDuration(int minutes) => Reply.S(minutes / 60) + "." + (minutes % 60).ToString("00");

	static Obj SleepData(GameUser u) => new() {
		["sleep_start_timestamp"] = GameStore.Stamp(u.SleepStart), ["sleep_duration"] = SleepDuration(u.SleepMinutes), ["sleep_status"] = u.Sleeping ? "1" : "0"
	};

	/// <summary>sleepUser starts a sleep long enough to fill the energy; wakeupUser gives energy for the part slept.</summary>
	public static Obj Sleep(GameStore store, Fields f)
	{
		DateTime now = DateTime.UtcNow;
		GameUser u = store.ById(f["user_id"]);
		if (u == null)
			return Reply.Error("1", Reply.UnknownUser);
		switch (f["action"]) {
		case "sleepUser":
			if (u.Sleeping)
				return Reply.Error("1", "you are already resting");
			if (u.Energy >= u.MaxEnergy)
				return Reply.Error("1", "your energy is full");
			u.Sleeping = true;
			u.SleepStart = now;
			u.SleepMinutes = Tables.SleepMinutes(u);
			u.SleepStartEnergy = u.Energy;
			return Reply.Ok(SleepData(u));
		case "wakeupUser":
			if (!u.Sleeping)
				return Reply.Error("1", "you are not resting");
			double part = Math.Min(1, (now - u.SleepStart).TotalMinutes / Math.Max(1, u.SleepMinutes));
			u.Energy = Math.Min(u.MaxEnergy, Math.Max(u.Energy, u.SleepStartEnergy + (int)((u.MaxEnergy - u.SleepStartEnergy) * part)));
			u.Sleeping = false;
			return Reply.Ok(SleepData(u));
		}
		return Reply.Error("1", "unknown action");
	}
	#endregion

	#region work
	/// <summary>startWorkUser starts a shift; stopWorkUser pays the title's wage for the time worked (8 h at most).</summary>
	public static Obj Work(GameStore store, Fields f)
	{
		DateTime now = DateTime.UtcNow;
		GameUser u = store.ById(f["user_id"]);
		if (u == null)
			return Reply.Error("1", Reply.UnknownUser);
		int level = Tables.Level(u.Experience);
		switch (f["action"]) {
		case "startWorkUser":
			if (u.Working)
				return Reply.Error("1", "you are already working");
			u.Working = true;
			u.WorkStart = now;
			return Reply.Ok(new Obj { ["work_start_time"] = GameStore.Stamp(now), ["work_status"] = "1" });
		case "stopWorkUser":
			if (!u.Working)
				return Reply.Error("1", "you are not working");
			double hours = Math.Clamp((now - u.WorkStart).TotalHours, 0, 8);
			int earned = (int)(hours * Tables.Wage(level));
			u.Coins += earned;
			u.Working = false;
			return Reply.Ok(new Obj { ["work_level"] = Tables.Title(level), ["work_status"] = "0", ["costs"] = Reply.S(earned) });
		}
		return Reply.Error("1", "unknown action");
	}
	#endregion
}
