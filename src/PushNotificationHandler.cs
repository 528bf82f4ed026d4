/*
 * Keeps one persistent scheduler for local reminders: four hunger reminders at given UTC times,
 * and one energy-restored reminder for when sleep ends. The singleton is found or created on first
 * use. Awake takes the five notification components from objects held by MainScriptReference, so
 * that reference has to exist by then. Each setter cancels its earlier bookings first, so calling
 * it again replaces reminders instead of adding to them.
 */
using UnityEngine;
using System;

public partial class PushNotificationHandler : MonoBehaviour
{
	/// <summary>
	/// This field is filled either by Awake or by the lookup in the getter.
	/// </summary>
	private static PushNotificationHandler _instance;

	public static PushNotificationHandler instance
	{
		get
		{
			if (_instance)
			{
				return _instance;
			}
			// If no handler exists in the scene, a new GameObject gets the component, and
			// AddComponent runs Awake at once.
			_instance = FindObjectOfType<PushNotificationHandler>();
			if (!_instance)
			{
				var iGO = new GameObject();
				iGO.name = "PushNotificationHandler";
				_instance = iGO.AddComponent<PushNotificationHandler>();
			}
			return _instance;
		}
	}

	private ELANNotification notificationAt30;
	private ELANNotification notificationAt24Hr;
	private ELANNotification notificationAt48Hr;
	private ELANNotification notificationAt72Hr;
	private ELANNotification notificationEnergyRestored;

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			// Passing the component keeps its whole GameObject across scene loads.
			DontDestroyOnLoad(this);
		}
		else if (this != _instance)
		{
			// Destroy takes effect at the end of the frame, so the lines below still run for a
			// duplicate.
			Destroy(gameObject);
		}

		notificationAt30 = MainScriptReference.instance.notificationAt30.GetComponent<ELANNotification>();
		notificationAt24Hr = MainScriptReference.instance.notificationAt24Hr.GetComponent<ELANNotification>();
		notificationAt48Hr = MainScriptReference.instance.notificationAt48Hr.GetComponent<ELANNotification>();
		notificationAt72Hr = MainScriptReference.instance.notificationAt72Hr.GetComponent<ELANNotification>();
		notificationEnergyRestored = MainScriptReference.instance.notificationEnergyRestored.GetComponent<ELANNotification>();
	}

	/// <summary>
	/// Sets the time at which notification should send to platform
	/// </summary>
	/// <param name="fireDateTime30Percent">Fire date time30 percent.</param>
	/// <param name="fireDateTime24Hr">Fire date time24 hr.</param>
	/// <param name="fireDateTime48Hr">Fire date time48 hr.</param>
	/// <param name="fireDateTime72Hr">Fire date time72 hr.</param>
	public void SetNotifications(DateTime fireDateTime30Percent, DateTime fireDateTime24Hr, DateTime fireDateTime48Hr, DateTime fireDateTime72Hr)
	{
		// Clearing the four hunger reminders first means repeated calls leave one booking per
		// slot.
		CancelNotifications();

		// Any exception is swallowed, and the reminders after the failing one are then not sent.
		try
		{
			notificationAt30.title = "You need to eat!";
			notificationAt30.message = "Eat Something! Feed the Temple!";
			notificationAt30.useSound = true;
			notificationAt30.useVibration = true;
			// Whole minutes between now and the fire time, truncated. A time 90.8 minutes ahead
			// gives 90, and a time 10 minutes past also gives 10, because the earlier value is
			// always subtracted from the later one.
			int minutesTo30 = DateTime.UtcNow > fireDateTime30Percent ? (int)(DateTime.UtcNow - fireDateTime30Percent).TotalMinutes : (int)(fireDateTime30Percent - DateTime.UtcNow).TotalMinutes;
			notificationAt30.delayTypeTime = EnumTimeType.minutes;
			notificationAt30.delay = minutesTo30;
			notificationAt30.send();

			notificationAt24Hr.title = "You need to eat!";
			notificationAt24Hr.message = "Eat Something! Feed the Temple!";
			notificationAt24Hr.useSound = true;
			notificationAt24Hr.useVibration = true;
			int minutesTo24Hr = DateTime.UtcNow > fireDateTime24Hr ? (int)(DateTime.UtcNow - fireDateTime24Hr).TotalMinutes : (int)(fireDateTime24Hr - DateTime.UtcNow).TotalMinutes;
			notificationAt24Hr.delayTypeTime = EnumTimeType.minutes;
			notificationAt24Hr.delay = minutesTo24Hr;
			notificationAt24Hr.send();

			notificationAt48Hr.title = "You need to eat!";
			notificationAt48Hr.message = "Eat Something! Feed the Temple!";
			notificationAt48Hr.useSound = true;
			notificationAt48Hr.useVibration = true;
			int minutesTo48Hr = DateTime.UtcNow > fireDateTime48Hr ? (int)(DateTime.UtcNow - fireDateTime48Hr).TotalMinutes : (int)(fireDateTime48Hr - DateTime.UtcNow).TotalMinutes;
			notificationAt48Hr.delayTypeTime = EnumTimeType.minutes;
			notificationAt48Hr.delay = minutesTo48Hr;
			notificationAt48Hr.send();

			notificationAt72Hr.title = "You need to eat!";
			notificationAt72Hr.message = "Eat Something! Feed the Temple!";
			notificationAt72Hr.useSound = true;
			notificationAt72Hr.useVibration = true;
			int minutesTo72Hr = DateTime.UtcNow > fireDateTime72Hr ? (int)(DateTime.UtcNow - fireDateTime72Hr).TotalMinutes : (int)(fireDateTime72Hr - DateTime.UtcNow).TotalMinutes;
			notificationAt72Hr.delayTypeTime = EnumTimeType.minutes;
			notificationAt72Hr.delay = minutesTo72Hr;
			notificationAt72Hr.send();
		}
		catch (Exception) {
		}
	}

	/// <summary>
	/// Sets the sleep notification at point where sleep duratoin gets completes
	/// </summary>
	public void SetSleepNotification()
	{
		CancelSleepNotification();

		notificationEnergyRestored.title = "Energy Restored!";
		notificationEnergyRestored.message = "Go hit the Gym!";
		notificationEnergyRestored.useSound = true;
		notificationEnergyRestored.useVibration = true;
		notificationEnergyRestored.delayTypeTime = EnumTimeType.seconds;
		// The delay is in seconds. For example, a sleep_durationInSec of 28800 and a
		// sleep_differenceinSec of 3600 fire the reminder in 25200 seconds.
		notificationEnergyRestored.delay = UserInfoDetailC.sleep_durationInSec - UserInfoDetailC.sleep_differenceinSec;
		notificationEnergyRestored.send();
	}

	/// <summary>
	/// Cancels the sleep notification
	/// </summary>
	public void CancelSleepNotification()
	{
		// Failures are ignored here, so the caller continues even if cancelling throws.
		try
		{
			if (notificationEnergyRestored != null)
			{
				notificationEnergyRestored.cancel();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Cancels all the scheduled hunger based notifications
	/// </summary>
	public void CancelNotifications()
	{
		// Cancelling happens only when all four components are set; if any one is null, none are
		// cancelled.
		if (notificationAt30 != null && notificationAt24Hr != null && notificationAt48Hr != null && notificationAt72Hr != null)
		{
			notificationAt30.cancel();
			notificationAt24Hr.cancel();
			notificationAt48Hr.cancel();
			notificationAt72Hr.cancel();
		}
	}
}
