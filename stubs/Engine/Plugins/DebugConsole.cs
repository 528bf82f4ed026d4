// Stand-in for the DebugConsole on-screen log helper; it hands messages on to Debug.Log.
public static class DebugConsole
{
	public static void Log(string message)
	{
		UnityEngine.Debug.Log(message);
	}
}
