using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

// all local notification code lives here
public class PushNotificationHandler : MonoBehaviour {

	#region internal members
	private static PushNotificationHandler _instance;
	
	
	#endregion
	
	
	
	#region delegate properties
	
	public static PushNotificationHandler instance {
		
		get{
			if (!_instance) {
				// check if an PushNotificationHandler is already available in the scene graph
				_instance = FindObjectOfType (typeof(PushNotificationHandler))as PushNotificationHandler;
				
				// nope, create a new one
				if (!_instance) {
					GameObject obj = new GameObject ();
					obj.name = GameConstants.NOTIFICATION_CONTROLLER;
					
					_instance = obj.AddComponent (typeof(PushNotificationHandler))as PushNotificationHandler;
					// mark the game object - don't destroy it on load
					DontDestroyOnLoad (obj);
				}
			}
			
			return _instance;
		}
			
		}
	#endregion
	void Start ()
	{
		// cancel all notification immediately when app starts
		ClearNotifications ();
	}
	private bool isNotificationsInitialized;
	private DateTime _t1Time;
	private DateTime _t2Time;
	private DateTime _t3Time;
	private DateTime _t4Time;

	
	public void SetNotifications(DateTime t1Time, DateTime t2Time, DateTime t3Time, DateTime t4Time)
	{
		// clear the previously set notifications first
		ClearNotifications();
		
		this._t1Time = t1Time;
		this._t2Time = t2Time;
		this._t3Time = t3Time;
		this._t4Time = t4Time;
		
		AddNotification(t1Time, ZYMConstants.T1_SET_TXT);
		AddNotification(t2Time, ZYMConstants.T2_SET_TXT);
		AddNotification(t3Time, ZYMConstants.T3_SET_TXT);
		AddNotification(t4Time, ZYMConstants.T4_SET_TXT);
				
		
		isNotificationsInitialized = true;	
	}
	
	///////////
	// clear all notifications
	private void ClearNotifications()
	{
		if(isNotificationsInitialized)
		{						
			EtceteraAndroid.cancelNotification(ZYMConstants.TIME_4_0);
			EtceteraAndroid.cancelNotification(ZYMConstants.TIME_5_24);
			EtceteraAndroid.cancelNotification(ZYMConstants.TIME_6_48);
			EtceteraAndroid.cancelNotification(ZYMConstants.TIME_2_30);
		}
	}
	
	#region Adding to notification Queue
	///////////////
	// Helper method to add a notification
	private  void AddNotification(DateTime time, string text)
	{
		if(time < System.DateTime.Now)
			return;
		
		long timestampToSet = (time.Ticks - 621355968000000000) / 10000;
		
        EtceteraAndroid.scheduleNotification(timestampToSet, "TAMAS", text, "Earth people are small and weak like dirty fumus. These men don’t even   have birds                in their eyes I was brought up in the desert on the planet Tatooine believing I was meaninglessm but that was only a dream now I realize I was standing on the threshold of-A new destiny: I am one with the force I am one with all that is                    You felt it, didn’t you?Yeah, couldn’t take it anymore.Just plain obnoxious. Chewie…we’re home.","");
		
	}
	#endregion
}
