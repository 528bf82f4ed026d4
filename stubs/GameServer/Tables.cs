// Stand-in for the game's server: the small fixed tables and the values derived from them.
namespace GameServer;

public sealed record Exercise(string Id, string Name, string Type, string[] Muscles);

public sealed record Supplement(string Id, string Name, int Cost, int Quantity, int Hours, int Energy, int Strength);

public static class Tables
{
	public const int StartCoins = 500, MaxFoodLevel = 10, MaxAccessoryLevel = 5, MaxMuscleLevel = 10, PointsPerMuscleLevel = 50, MaxLevel = 60;
	public const int RestoreCost24 = 100, RestoreCost48 = 200, ReviveCost = 500;
	public const int StarvingHours = 24, RestoreHours = 48, ReviveHours = 72;

	public static readonly string[] Muscles = { "pecs", "abs", "forearms", "quads", "biceps", "triceps", "shoulders", "upperback", "lowerback", "glutes", "calves", "hamstrings" };

	public static readonly string[] Slots = { "meal1", "meal2", "meal3", "snack1", "snack2", "snack3" };

	public static readonly string[] Accessories = { "shorts", "gloves", "singlet", "shoes" };

	/// <summary>Work titles, one per 5 levels; the client maps them to sprites L1..L11.</summary>
	public static readonly string[] Titles = { "Student", "Intern", "Personal Trainer 1", "Personal Trainer 2", "Personal Trainer 3", "Amateur Athlete", "Professional Athlete", "Superstar Athlete", "Ultimate Athlete", "Fitness Guru", "WOW Champion" };

	/// <summary>Ids 2, 6 and 12 are the ones the client hides below muscle level 7.</summary>
	public static readonly Exercise[] Exercises = {
		new("1", "pushup", "N", new[] { "pecs", "triceps" }),
		new("2", "benchpress", "W", new[] { "pecs", "triceps" }),
		new("3", "dumbbellfly", "W", new[] { "pecs" }),
		new("4", "dumbbellpress", "W", new[] { "shoulders", "pecs" }),
		new("5", "abcrunch", "N", new[] { "abs" }),
		new("6", "hanginglegraise", "N", new[] { "abs", "forearms" }),
		new("7", "barbellcurl", "W", new[] { "biceps", "forearms" }),
		new("8", "dumbbellcurl", "W", new[] { "biceps", "forearms" }),
		new("9", "freesquat", "N", new[] { "quads", "glutes" }),
		new("10", "legpress", "W", new[] { "quads", "hamstrings" }),
		new("11", "diamondpushup", "N", new[] { "triceps", "pecs" }),
		new("12", "pullup", "N", new[] { "upperback", "biceps" }),
		new("13", "overheadextension", "W", new[] { "triceps", "shoulders" }),
		new("14", "barbellbentoverrow", "W", new[] { "upperback", "lowerback" }),
		new("15", "calfraise", "W", new[] { "calves" }),
		new("16", "deadlift", "W", new[] { "lowerback", "hamstrings", "glutes" }),
		new("17", "barbelllunges", "W", new[] { "glutes", "quads", "hamstrings" }),
		new("18", "run", "C", new[] { "quads", "calves", "hamstrings" }),
		new("19", "jog", "C", new[] { "quads", "calves", "hamstrings" }),
		new("20", "sprint", "C", new[] { "quads", "calves", "hamstrings" }),
	};

	/// <summary>Names as the client's Buy and Eat screens match them.</summary>
	public static readonly Supplement[] Supplements = {
		new("1", "BCAA Blend", 150, 3, 6, 10, 2),
		new("2", "Creatine Matrix", 200, 3, 6, 5, 5),
		new("3", "Nitro Pre-workout", 250, 3, 4, 20, 3),
		new("4", "RestBest Night-time Formula", 100, 3, 8, 15, 0),
	};

	#region food (names as EatScreenHandler.ShowFoodIcon matches them, one per level)
	static readonly string[] salads = { "Chicken Ceasar salad", "Green leaf Salad with Chicken", "Dark Green leaf Salad with Chicken", "Broccoli salad with chicken", "Chicken Avocado Spinach Salad", "Corn and Turkey Salad", "Tuna salad ", "Tuna and Chilli Salad ", "Double Protein Spinach Salad", "Triple protein spinach salad" };
	static readonly string[] fillets = { "Roast Beef with vegetables", "Seafood Platter with vegetables", "Low cut beef steak with vegetables", "Average cut beef steak with vegetables", "Premium cut beef steak with vegetables", "Seared Chicken fillet with vegetables", "Lean Pork Tenderloin with vegetable", "Turkey fillet with vegetables", "Kangaroo steak with vegetables", "Tuna Steak with vegetables" };
	static readonly string[] rice = { "Chicken, and white rice", "Chicken, broccoli and white rice", "Chicken, broccoli and brown rice", "Chicken, broccolli and brown rice with lentils", "Beef, black beans, boiled vegetables and brown rice", "Tuna, broccolli and brown rice", "Salmon, broccolli, brown rice, lentils and black bean", "Chicken, broccolli and brown rice with lentils and quinoa", "Salmon, broccoli and brown rice with lentils and quinoa", "Tuna and salmon with broccoli, brown rice, lentils and quinoa" };
	static readonly string[] nuts = { "CASHEW NUTS", "PECAN NUTS", "MACADAMIA NUTS", "PEANUTS", "HAZELNUTS ", "BRAZIL NUTS", "CHESTNUTS", "WALNUTS", "PISTACHIOS", "ALMONDS" };

	public static bool IsSnack(string slot) => slot.StartsWith("snack", StringComparison.Ordinal);

	public static int FoodLevel(GameUser user, string slot) => IsSnack(slot) ? user.SnackLevel : user.MealLevel;

	public static string FoodName(string slot, int level) => slot switch {
		"meal1" => salads[level - 1],
		"meal2" => fillets[level - 1],
		"meal3" => rice[level - 1],
		"snack1" => "protein bar level " + level,
		"snack2" => "protein shake level " + level,
		_ => nuts[level - 1],
	};

	/// <summary>Two digits at least: the upgrade popup shows Substring(0,2).</summary>
	public static int FoodHunger(bool snack, int level) => snack ? 10 + 2 * (level - 1) : 30 + 5 * (level - 1);

	public static int FoodEnergy(bool snack, int level) => snack ? 10 + 3 * (level - 1) : 20 + 5 * (level - 1);

	public static int UpgradeCost(bool snack, int level) => (snack ? 50 : 100) * level;

	/// <summary>Coins a meal or snack of that level costs when eaten.</summary>
	public static int FoodCost(bool snack, int level) => (snack ? 5 : 10) * level;
	#endregion

	public static int AccessoryCost(int level) => 150 * level;

	public static int AccessoryEnergy(int level) => 5 * level;

	#region derived values
	/// <summary>Level L spans experience 50·L·(L−1) to 50·L·(L+1).</summary>
	public static int Level(int experience)
	{
		int level = 1;
		while (level < MaxLevel && experience >= MaxExp(level))
			level++;
		return level;
	}

	public static int MinExp(int level) => 50 * level * (level - 1);

	public static int MaxExp(int level) => 50 * level * (level + 1);

	public static string Title(int level) => Titles[Math.Min(Titles.Length - 1, (level - 1) / 5)];

	/// <summary>Coins per hour worked.</summary>
	public static int Wage(int level) => 20 + 10 * Math.Min(Titles.Length - 1, (level - 1) / 5);

	public static int MuscleLevel(GameUser user, string muscle) =>
		Math.Min(MaxMuscleLevel, 1 + user.MusclePoints[muscle] / PointsPerMuscleLevel);

	public static int Strength(GameUser user) => Muscles.Sum(m => MuscleLevel(user, m));

	/// <summary>Hunger falls from its value at the last meal to 0 over StarvingHours.</summary>
	public static int Hunger(GameUser user, DateTime now)
	{
		double hours = (now - user.LastAte).TotalHours;
		return Math.Clamp(user.Hunger - (int)(hours * user.MaxHunger / StarvingHours), 0, user.MaxHunger);
	}

	public static int EnergyCost(string type) => type switch { "C" => 8, "W" => 5, _ => 3 };

	public static int ExperienceFor(string type, int repetitions, double weight) =>
		type == "C" ? 15 : 2 * repetitions + (type == "W" ? (int)(weight / 5) : 0);

	/// <summary>Minutes of sleep that fill the energy bar: 8 h from empty, 30 min at least.</summary>
	public static int SleepMinutes(GameUser user) =>
		Math.Max(30, (user.MaxEnergy - user.Energy) * 480 / Math.Max(1, user.MaxEnergy));
	#endregion
}
