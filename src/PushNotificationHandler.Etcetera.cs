using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

// the Prime31 Etcetera local notifications: clearing them at start and scheduling one
public partial class PushNotificationHandler : MonoBehaviour {

	#region internal members
	
	
	#endregion
	
	
	
	#region delegate properties
	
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
		
		// scheduleNotification takes the seconds from now; time is local, as is Now
		long timestampToSet = (long)(time - System.DateTime.Now).TotalSeconds;
		
        EtceteraAndroid.scheduleNotification(timestampToSet, "TAMAS", text, "Earth people are small and weak like dirty fumus. These men don’t even   have birds                in their eyes I was brought up in the desert on the planet Tatooine believing I was meaninglessm but that was only a dream now I realize I was standing on the threshold of-A new destiny: I am one with the force I am one with all that is                    You felt it, didn’t you?Yeah, couldn’t take it anymore.Just plain obnoxious. Chewie…we’re home.","");
		
	}
	#endregion
}
