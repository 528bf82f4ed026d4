/*
 * Drives the work screen: shows the player's work-level badge and coin count and runs a
 * work-session countdown over an eight-hour window. WorkBtnPressed asks WebServiceManager to start
 * or stop work, depending on the stored status. LockPanel shows the remaining time, starts a
 * repeater that ticks once a minute and locks the bottom bar. UnlockPanel undoes that, refreshes
 * the coins and shows the finished popup. The timing values live in UserInfoDetailC and are
 * advanced here.
 */
using UnityEngine;

public class WorkScreenHandler : MonoBehaviour
{


    public UISprite userLevelInfosprite;
    //Coin Screen Elements Declaration


    public UILabel coinLabel;
    //PopUp Screen Elements Declaration
    public GameObject workFinishedPopUp;




    //Work Screen Elements Declaration
    public UILabel workLabel;

    public bool isWorking;
    public UILabel timerLabel;

    private bool isLocked;

    void Start()
    {
        GameManager.instance.Deactivate(workFinishedPopUp);
    }

    #region ShowCoinScreen

    public void ShowAptTitle()

    {
        // Maps each of eleven level names to the sprites L1 to L11. A name not listed leaves the
        // current sprite unchanged.
        switch (UserInfoDetailC.work_level)
        {
            case "Student":
                userLevelInfosprite.spriteName = "L1";
                break;

            case "Intern":
                userLevelInfosprite.spriteName = "L2";
                break;

            case "Personal Trainer 1":
                userLevelInfosprite.spriteName = "L3";
                break;

            case "Personal Trainer 2":
                userLevelInfosprite.spriteName = "L4";
                break;

            case "Personal Trainer 3":
                userLevelInfosprite.spriteName = "L5";
                break;

            case "Amateur Athlete":
                userLevelInfosprite.spriteName = "L6";
                break;

            case "Professional Athlete":
                userLevelInfosprite.spriteName = "L7";
                break;

            case "Superstar Athlete":
                userLevelInfosprite.spriteName = "L8";
                break;

            case "Ultimate Athlete":
                userLevelInfosprite.spriteName = "L9";
                break;

            case "Fitness Guru":
                userLevelInfosprite.spriteName = "L10";
                break;
            case "WOW Champion":
                userLevelInfosprite.spriteName = "L11";
                break;

        }
    }

    public void UpdateCoin()
    {
        coinLabel.text = UserInfoDetailC.workedCosts;
    }

    public void CloseBtnPressed()

    {

        GameManager.instance.DeactivatePopUp(workFinishedPopUp);
    }

    #region WorkScreen

    public void WorkBtnPressed()
    {
        // A status of "0" starts work. Any other value stops it.
        if (UserInfoDetailC.work_status.Equals("0"))
        {
            WebServiceManager.instance.CallStartWorkUser();
        }
        else
        {
            WebServiceManager.instance.CallStopWorkUser();
        }
    }

    public void LockPanel()
    {
        GameManager.instance.constraint = true;
        // Remaining time is 28800 seconds (8 * 60 * 60) minus the elapsed difference plus the
        // duration. With 3600 and 1800, it shows 23400 seconds. This line updates on every call,
        // while the setup below runs only on the first call after an unlock.
        timerLabel.text = WebServiceManager.instance.secondsToUiTimerText((8 * 60 * 60) - (UserInfoDetailC.work_differenceInSec + UserInfoDetailC.work_durationInSec));
        if (!isLocked)
        {
            GameManager.instance.constraint = true;
            isLocked = true;
            workLabel.text = "Finish Work";
            // The first tick comes 60 seconds after locking. The isLocked guard keeps a second
            // call from starting another repeater.
            InvokeRepeating("WorkTimerRepeater", 60.0f, 60.0f);
            MainScriptReference.instance.bottomBarController.isAllBottomBtnDisabled = true;
            MainScriptReference.instance.bottomBarController.screenLockingState = "WorkBtn";
            MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.WorkBtn);
        }
    }

    public void UnlockPanel()
    {
        GameManager.instance.constraint = false;
        isLocked = false;
        timerLabel.text = "00:00";
        workLabel.text = "Go To Work";
        CancelInvoke("WorkTimerRepeater");
        MainScriptReference.instance.bottomBarController.isAllBottomBtnDisabled = false;
        MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.WorkBtn);


        UpdateCoin();

        // Uses plain Activate, so isPopUP and the cameras stay as they are until CloseBtnPressed
        // hides the popup through DeactivatePopUp.
        GameManager.instance.Activate(workFinishedPopUp);
    }

    private void WorkTimerRepeater()
    {
        // The check runs before the 60-second increment. The unlock therefore happens on the tick
        // after the remaining time first reaches zero or below.
        if (((8 * 60 * 60) - ((UserInfoDetailC.work_differenceInSec + UserInfoDetailC.work_durationInSec))) > 0)
        {
            UserInfoDetailC.work_differenceInSec += 60;
            timerLabel.text = WebServiceManager.instance.secondsToUiTimerText((8 * 60 * 60) - (UserInfoDetailC.work_differenceInSec + UserInfoDetailC.work_durationInSec));
        }
        else
        {
            UnlockPanel();
        }
    }


    #endregion WorkScreen

}
#endregion ShowCoinScreen
