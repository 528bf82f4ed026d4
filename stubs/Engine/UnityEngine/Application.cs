// Stand-in for the Unity engine's services: Application, Time, Screen, Debug, Resources (the engine is not available here).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int s_LoadedLevel;

		/// <summary>The index of the last level loaded; 0 at start.</summary>
		public static int loadedLevel { get { return s_LoadedLevel; } }

		/// <summary>Queues the load; it happens at the start of the next frame.</summary>
		public static void LoadLevel(int index)
		{
			EngineLoop.s_PendingLevel = index;
		}

		/// <summary>Queues the load; the operation is done (progress 1) once the level is loaded.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			EngineLoop.s_PendingLevel = index;
			AsyncOperation op = new AsyncOperation();
			EngineLoop.s_PendingOps.Add(op);
			return op;
		}

		/// <summary>Env GAME_DATA_DIR (default ./playerdata), created if missing; read on each access.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = "./playerdata";
				dir = Path.GetFullPath(dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>The StreamingAssets folder beside the program.</summary>
		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; }
	}

	/// <summary>A level load in progress.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; private set; }

		internal AsyncOperation() { }

		internal void Complete()
		{
			isDone = true;
			progress = 1f;
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	/// <summary>The virtual clock: one frame is EngineLoop.FrameTime seconds.</summary>
	public static class Time
	{
		public static float time { get { return (float)EngineLoop.s_Now; } }
		public static float deltaTime { get { return EngineLoop.FrameTime; } }
		public static float fixedDeltaTime { get { return EngineLoop.FrameTime; } }
	}

	/// <summary>A portrait phone screen.</summary>
	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Console log: "[log] ", "[warning] ", "[error] "; nothing when Quiet.</summary>
	public static class Debug
	{
		/// <summary>Tests set it to silence the log.</summary>
		public static bool Quiet;

		public static void Log(object message) { Write("[log] ", message); }
		public static void LogWarning(object message) { Write("[warning] ", message); }
		public static void LogError(object message) { Write("[error] ", message); }

		/// <summary>Pauses the editor in Unity; nothing here.</summary>
		public static void Break() { }

		static void Write(string prefix, object message)
		{
			if (!Quiet) Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}

	/// <summary>There are no art files: every load is a new blank 64x64 texture named after the path's last part.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			int slash = path.LastIndexOf('/');
			// Blank art: 64x64, and 512x512 for a normal map, which the 64x64 tiles are pasted into.
			int size = path.Contains("NormalMap/") ? 512 : 64;
			Texture2D tex = new Texture2D(size, size);
			tex.name = slash < 0 ? path : path.Substring(slash + 1);
			return tex;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}
}
