// Test helper: one server stand-in for all tests, and a fresh player session on a fresh data folder per test.
using System.Net.Http;
using GameServer;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameHost
{
	static WebApplication server;
	const string NoNetwork = "http://127.0.0.1:0";

	public static WebApplication Server
	{
		get
		{
			if (server == null)
			{
				server = GameServerApp.Build(new[] { "--urls", "http://127.0.0.1:0" });
				server.StartAsync().GetAwaiter().GetResult();
			}
			return server;
		}
	}

	public static GameStore Store => GameStore.Of(Server);

	/// <summary>A new run of the game on a new data folder (or the given one), started at level 0, offline if asked.</summary>
	public static Session Start(string dataDir = null, bool offline = false)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", offline ? NoNetwork : GameServerApp.Address(Server));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir ?? Directory.CreateTempSubdirectory("game").FullName);
		Debug.Quiet = true;
		EtceteraAndroid.Alerts.Clear();
		EtceteraAndroid.LastAlert = null;
		ELANNotification.Sent.Clear();
		ELANNotification.Cancelled.Clear();
		return Session.Start();
	}

	/// <summary>Runs the command with every request of the game failing, as with no network.</summary>
	public static string Offline(Session game, string command)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", NoNetwork);
		try { return game.Run(command); }
		finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServerApp.Address(Server)); }
	}

	/// <summary>A user stored on the server stand-in, as a sign-up would store it.</summary>
	public static GameUser NewUser(string password = "secret1", string gender = "M")
	{
		string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
		lock (GameStore.Sync)
			return Store.Add(new GameUser { Name = name, Email = name + "@example.com", Password = password, Gender = gender });
	}

	/// <summary>Starts the game and logs in through the log-in screen; the session ends at level 3.</summary>
	public static Session LogIn(GameUser user)
	{
		Session game = Start();
		game.Run("type userfield " + user.Name);
		game.Run("type passfield " + user.Password);
		game.Run("press LoginHandlerScript.LogIn");
		Assert.Equal(3, Application.loadedLevel);
		return game;
	}
}
