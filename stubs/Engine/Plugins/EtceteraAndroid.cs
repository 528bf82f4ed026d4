// Stand-in for Prime31's EtceteraAndroid plug-in (native Android dialogs and notifications are not available here).
using System;
using System.Collections.Generic;

public static class EtceteraAndroid
{
	/// <summary>Every alert shown, as "title: message".</summary>
	public static readonly List<string> Alerts = new List<string>();
	/// <summary>The last alert shown, as "title: message".</summary>
	public static string LastAlert;
	/// <summary>Whether the progress dialog is up.</summary>
	public static bool ProgressShown;
	/// <summary>Every notification scheduled, as "id|secondsFromNow|title|subtitle".</summary>
	public static readonly List<string> Scheduled = new List<string>();
	/// <summary>Every notification id cancelled.</summary>
	public static readonly List<int> Cancelled = new List<int>();

	static int sLastId;

	public static void showAlert(string title, string message, string positiveButton)
	{
		LastAlert = title + ": " + message;
		Alerts.Add(LastAlert);
		Console.WriteLine("[alert] " + LastAlert);
	}

	public static void showProgressDialog(string title, string message)
	{
		ProgressShown = true;
		Console.WriteLine("[progress] " + title + ": " + message);
	}

	public static void hideProgressDialog()
	{
		ProgressShown = false;
	}

	/// <summary>Records the notification and returns its new id.</summary>
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
	{
		int id = ++sLastId;
		Scheduled.Add(id + "|" + secondsFromNow + "|" + title + "|" + subtitle);
		return id;
	}

	public static void cancelNotification(int notificationId)
	{
		Cancelled.Add(notificationId);
	}
}
