// Stand-in for the ELAN local-notification plug-in (ELANNotification, EnumTimeType); it records instead of posting.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum EnumTimeType { seconds, minutes }

public class ELANNotification : MonoBehaviour
{
	/// <summary>Every notification sent, as "title|message|delay delayTypeTime".</summary>
	public static readonly List<string> Sent = new List<string>();
	/// <summary>The object name of every notification cancelled.</summary>
	public static readonly List<string> Cancelled = new List<string>();

	public string title;
	public string message;
	public bool useSound;
	public bool useVibration;
	public EnumTimeType delayTypeTime;
	public int delay;

	public void send()
	{
		string entry = title + "|" + message + "|" + delay + " " + delayTypeTime;
		Sent.Add(entry);
		Console.WriteLine("[notification] " + entry);
	}

	public void cancel()
	{
		Cancelled.Add(name);
	}
}
