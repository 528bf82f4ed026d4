// Stand-in for the game's server: the users it keeps (in memory, or in a file), the time formats it sends, and the hooks for tests.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json;

namespace GameServer;

/// <summary>One stored user. Times are UTC.</summary>
public sealed class GameUser
{
	public string Id, Name = "", Email = "", Password = "", Gender = "M", FacebookId = "";
	public int Skin = 1, Head = 1;
	public int Coins = Tables.StartCoins, Energy = 80, MaxEnergy = 100, MaxHunger = 100, Experience, Point;
	/// <summary>Hunger at the time of LastAte; Tables.Hunger gives it now.</summary>
	public int Hunger = 80;
	public DateTime Created, Modified, LastAte;
	public bool Sleeping, Working;
	public DateTime SleepStart, WorkStart;
	public int SleepMinutes, SleepStartEnergy;
	public int MealLevel = 1, SnackLevel = 1;
	/// <summary>Slot ("meal1".."snack3") to the time it was eaten; a slot not in here is open.</summary>
	public Dictionary<string, DateTime> SlotsUsed = new();
	/// <summary>Muscle ("pecs", ...) to training points; Tables.MuscleLevel turns them into a level.</summary>
	public Dictionary<string, int> MusclePoints = Tables.Muscles.ToDictionary(m => m, m => 0);
	/// <summary>Accessory ("shorts", ...) to the level bought, 0 for none.</summary>
	public Dictionary<string, int> Accessories = Tables.Accessories.ToDictionary(a => a, a => 0);
	/// <summary>Supplement name to shots left, and to the time it was last bought or taken.</summary>
	public Dictionary<string, int> Shots = new();
	public Dictionary<string, DateTime> SupplementTouched = new();
	public string ActiveSupplement = "";
	public DateTime SupplementStart;
	public int MealsEaten, Exercises, SupplementsUsed, PowerCount, EnduranceCount, BalancedCount;
	public byte[] Image;
}

/// <summary>The users of one running server. Ids are unique across every store in the process.</summary>
public sealed class GameStore
{
	/// <summary>Every request runs under this lock, and so do the test hooks.</summary>
	public static readonly object Sync = new();
	static int lastId;
	static readonly ConcurrentDictionary<string, GameUser> everyUser = new();
	static readonly JsonSerializerOptions fileOptions = new() { IncludeFields = true };
	readonly List<GameUser> users = new();
	readonly string dataFile;
	string saved;

	/// <summary>With a dataFile (--data), the users stored there are read now and Save writes them back; else they stay in memory.</summary>
	public GameStore(string dataFile)
	{
		this.dataFile = dataFile;
		if (dataFile == null || !File.Exists(dataFile))
			return;
		saved = File.ReadAllText(dataFile);
		foreach (GameUser user in JsonSerializer.Deserialize<List<GameUser>>(saved, fileOptions)) {
			users.Add(user);
			everyUser[user.Id] = user;
			lastId = Math.Max(lastId, int.Parse(user.Id, CultureInfo.InvariantCulture));
		}
	}

	public IReadOnlyList<GameUser> Users => users;

	/// <summary>Writes the users to the data file when they changed since it was last read or written.</summary>
	public void Save()
	{
		if (dataFile == null)
			return;
		string json = JsonSerializer.Serialize(users, fileOptions);
		if (json == saved)
			return;
		File.WriteAllText(dataFile + ".tmp", json);
		File.Move(dataFile + ".tmp", dataFile, true);
		saved = json;
	}

	public GameUser Add(GameUser user)
	{
		user.Id = Reply.S(Interlocked.Increment(ref lastId));
		user.Created = user.Modified = user.LastAte = DateTime.UtcNow;
		users.Add(user);
		everyUser[user.Id] = user;
		return user;
	}

	public GameUser ById(string id) => users.Find(u => u.Id == id?.Trim());

	public GameUser ByName(string name) =>
		users.Find(u => u.Name != "" && string.Equals(u.Name, name?.Trim(), StringComparison.OrdinalIgnoreCase));

	public GameUser ByEmail(string email) =>
		users.Find(u => u.Email != "" && string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

	public GameUser ByFacebookId(string facebookId) => users.Find(u => u.FacebookId != "" && u.FacebookId == facebookId);

	#region test hooks
	/// <summary>The store of a built app.</summary>
	public static GameStore Of(WebApplication app) => app.Services.GetRequiredService<GameStore>();

	/// <summary>Sets when the user last ate (UTC); checkHungerValue and the hunger bar follow it. False for an unknown id.</summary>
	public static bool SetLastAte(string userId, DateTime whenUtc) => UpdateUser(userId, u => u.LastAte = whenUtc);

	/// <summary>Changes a stored user under the server's lock, e.g. u => u.SleepStart = DateTime.UtcNow.AddHours(-9). False for an unknown id.</summary>
	public static bool UpdateUser(string userId, Action<GameUser> change)
	{
		if (userId == null || !everyUser.TryGetValue(userId, out GameUser user))
			return false;
		lock (Sync)
			change(user);
		return true;
	}
	#endregion

	#region time formats
	/// <summary>"yyyy-MM-dd HH:mm:ss" in UTC, as the client's ParseExact reads it.</summary>
	public static string Stamp(DateTime utc) => utc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

	public const string NoStamp = "0000-00-00 00:00:00";
	public const string NoDiff = "0:0:0:00:00:00";

	/// <summary>y:m:d:h:i:s; the client reads indices 2..5 (days, hours, minutes, seconds).</summary>
	public static string Diff(TimeSpan span)
	{
		if (span < TimeSpan.Zero)
			span = TimeSpan.Zero;
		return string.Format(CultureInfo.InvariantCulture, "0:0:{0}:{1:00}:{2:00}:{3:00}", (int)span.TotalDays, span.Hours, span.Minutes, span.Seconds);
	}

	/// <summary>H:M:S, for a running supplement's time left.</summary>
	public static string Clock(TimeSpan span) =>
		string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
	#endregion
}
