/*
 * This Class will handle SleepScreen 
 */
using UnityEngine;

/// <summary>
/// Runs the rest screen: starts or ends sleep and counts the remaining time down once a minute
/// while the screen is locked.
/// </summary>
public class SleepScreenController : MonoBehaviour 
{
	public UILabel sleepTimer, sleepBtnLbl;
	
	private bool isLocked = false;
	
	/// <summary>
	/// Sleeps the pressed.
	/// </summary>
	public void SleepPressed()
	{
		
		// A sleep_status of "0" means awake, so the button starts sleep; any other value makes it
		// wake the character.
		if(UserInfoDetailC.sleep_status.Equals("0"))
		{
			// Energy is compared with Equals, so resting is refused only when both values are
			// exactly equal.
			if(UserInfoDetailC.energy.Equals(UserInfoDetailC.max_energy))
			{
				//Show popup
				WebServiceManager.instance.ShowPopup("Energy Full!","You do not need to rest right now","OK");
			}else
			{
				WebServiceManager.instance.CallSleepUser();
				// The zoom button is hidden for the whole sleep and shown again on wake-up.
				MainScriptReference.instance.pinchZoom.zoomBtn.SetActive(false);
			}
		}else
		{
			// call wakeup
			WebServiceManager.instance.CallWakeupUser();
			// Any scheduled sleep notification is cancelled on wake-up, so none arrives after the
			// player is already awake.
			PushNotificationHandler.instance.CancelSleepNotification();
			MainScriptReference.instance.pinchZoom.zoomBtn.SetActive(true);
			CharacterManager.instance.Bed.SetActive(false);
		}
	}
	
	/// <summary>
	/// Locks the panel.
	/// </summary>
	public void LockPanel()
	{
		// Shows the remaining time, the full duration minus the time already slept. Example: 3600
		// minus 600 gives 3000 seconds.
		sleepTimer.text = WebServiceManager.instance.secondsToUiTimerText(UserInfoDetailC.sleep_durationInSec-UserInfoDetailC.sleep_differenceinSec);
		
		
		// The guard keeps repeated calls from starting a second minute timer; the label is still
		// refreshed on every call.
		if(!isLocked)
		{
			GameManager.instance.constraint = true;
			
			isLocked = true;
			// Change sleepBtn text
			sleepBtnLbl.text = "Wake Up";
			// The new sleep's duration is known now, so the energy-restored notification is set here.
			PushNotificationHandler.instance.SetSleepNotification();
			
			// The first tick comes after 60 seconds, not at once, because the label was just set
			// above.
			InvokeRepeating("SleepTimerRepeater",60f,60f);
			// Locking Bottom Bar.lockScreen Handling
			MainScriptReference.instance.bottomBarController.isAllBottomBtnDisabled = true;
			// The bottom bar stays locked on the rest button until UnlockPanel releases it.
			MainScriptReference.instance.bottomBarController.screenLockingState = "RestBtn";
			MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.RestBtn);
		}
	}
	
	/// <summary>
	/// Unlocks the panel.
	/// </summary>
	public void UnlockPanel()
	{
		PushNotificationHandler.instance.CancelSleepNotification();
		GameManager.instance.constraint = false;
		isLocked = false;
		sleepTimer.text = "00:00";

		
		// Change sleepBtn text
		sleepBtnLbl.text = "Sleep";
		
		// Stops the minute tick, so the cleared "00:00" label is not written over afterwards.
		CancelInvoke("SleepTimerRepeater");
		
		// Unlocking Bottom Bar
		MainScriptReference.instance.bottomBarController.isAllBottomBtnDisabled = false;
		MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.RestBtn);
	}
	
	/// <summary>
	/// Sleeps the timer repeater.
	/// </summary>
	private void SleepTimerRepeater()
	{
		// Adds one minute of sleep time per tick, so the shown remaining time drops by 60 seconds
		// each minute.
		UserInfoDetailC.sleep_differenceinSec = UserInfoDetailC.sleep_differenceinSec+60;
		sleepTimer.text = WebServiceManager.instance.secondsToUiTimerText(UserInfoDetailC.sleep_durationInSec-UserInfoDetailC.sleep_differenceinSec);
	}
}
