/*
 * Drives the bottom navigation bar. Each public screen method sets the top panel (hidden only for
 * Settings), asks PanelManager to switch panels, marks the matching tab through ButtonEnabler and,
 * for some screens, starts a web service request. ButtonEnabler finds the button in buttonList
 * whose object name equals the enum name, disables it and re-enables the others. When
 * isAllBottomBtnDisabled is set, only Home, Settings, Shop and the button named by
 * screenLockingState stay usable.
 */
using UnityEngine;
using System.Collections.Generic;
  

public class BottomBarController : MonoBehaviour
{
    public bool isAllBottomBtnDisabled;

		/// <summary>
		/// Member names must match the button object names exactly, because the lookup compares
		/// against btn.ToString().
		/// </summary>
		public enum buttons 
    {  
        EatBtn,
        ShopBtn,
        RestBtn,
        TrainBtn,  
        WorkBtn,
        HomeBtn,
        SettingsBtn
    };
       
    public buttons btn;
    private UIButton button;

    private bool isDisableBtn;
    /// <summary>
    /// Holds the name of one extra button that is kept usable when isAllBottomBtnDisabled is true.
    /// </summary>
    public string screenLockingState=string.Empty;
    public List<UIButton> buttonList = new List<UIButton>();

    public void ButtonEnabler(buttons btn)
    {
        // While isDisableBtn is true, nothing happens at all, not even the fader.
        if (!isDisableBtn)
        {
            _ButtonEnabler(btn);
        }
    }

    void _ButtonEnabler(buttons btn)
    {
        // The fader is shown before the lookup, so it appears even when no button matches.
        MainScriptReference.instance.ShowFader();
        // Find returns null when no name matches, and Unity's object-to-bool conversion makes that
        // false, so the button states are left unchanged.
        if (buttonList.Find(item => item.name == btn.ToString()))
        {
            button = buttonList.Find(item => item.name == btn.ToString());

            button.enabled = false;
            button.state = UIButtonColor.State.Disabled;
            // The repeater is stopped for every tab except Eat.
            if (button.name != "EatBtn")
                MainScriptReference.instance.StopRepeater();
            if (!isAllBottomBtnDisabled)
            {
                foreach (UIButton b in buttonList)
                {
                    if (b.name != button.name)
                    {
                        b.enabled = true;
                        b.state = UIButtonColor.State.Normal;
                    }
                }
            }
            else
            {
                foreach (UIButton b in buttonList)
                {
                    // For example, with screenLockingState set to "TrainBtn", Eat, Rest and Work
                    // are disabled in the Hover state. Home, Settings, Shop and Train are enabled,
                    // except the one just selected.
                    if (b.name != "HomeBtn" && b.name != "SettingsBtn" && b.name != "ShopBtn" && b.name != screenLockingState)//b.name not in (strings)
                    {
                        b.enabled = false;
                        b.state = UIButtonColor.State.Hover;
                    }
                    else
                    {
                        if (b.name != button.name)
                        {
                            b.enabled = true;
                            b.state = UIButtonColor.State.Normal;
                        }
                    }
                }
            }
        }
    }


    public void HomeScreen()
    {
        // Home passes false here, while TrainScreen passes true.
        CharacterManager.instance.ResetCharacter(false);
        MainScriptReference.instance.homeScreenHandler.achievementPopup.SetActive(false);
        MainScriptReference.instance.homeScreenHandler.myAccPopUp.SetActive(false);
        MainScriptReference.instance.topPanelMover.topPanel.SetActive(true);
        PanelManager.instance.PanelEnabler(PanelManager.Screen.HomeScreen);
        ButtonEnabler(buttons.HomeBtn);
        // The background flag is set before the user info request is made.
        WebServiceManager.instance.isBackground = true;
        WebServiceManager.instance.CallUserInfoDetail();
    }

    public void EatScreen()
    {
        MainScriptReference.instance.topPanelMover.topPanel.SetActive(true);
        PanelManager.instance.PanelEnabler(PanelManager.Screen.EatScreen);
        ButtonEnabler(buttons.EatBtn);
        WebServiceManager.instance.CallGettingMealSnack();
    }

    public void TrainScreen()
    {
        CharacterManager.instance.ResetCharacter(true);
        MainScriptReference.instance.topPanelMover.topPanel.SetActive(true);
        PanelManager.instance.PanelEnabler(PanelManager.Screen.TrainScreen);
        ButtonEnabler(buttons.TrainBtn);
        WebServiceManager.instance.CallUserMuscleDetail();
    }

    public void SleepScreen()
    {
        MainScriptReference.instance.topPanelMover.topPanel.SetActive(true);
        PanelManager.instance.PanelEnabler(PanelManager.Screen.SleepScreen);
        ButtonEnabler(buttons.RestBtn);
    }

    public void WorkScreen()
    {
        MainScriptReference.instance.topPanelMover.topPanel.SetActive(true);
        PanelManager.instance.PanelEnabler(PanelManager.Screen.WorkScreen);
        ButtonEnabler(buttons.WorkBtn);
        MainScriptReference.instance.workScreenHandler.ShowAptTitle();
    }

    public void ShopScreen()
    {
        MainScriptReference.instance.topPanelMover.topPanel.SetActive(true);
        PanelManager.instance.PanelEnabler(PanelManager.Screen.ShopScreen);
        ButtonEnabler(buttons.ShopBtn);
        WebServiceManager.instance.CallGetSupplementData();
    }

    public void SettingScreen()
    {
        // Settings is the only screen that hides the top panel.
        MainScriptReference.instance.topPanelMover.topPanel.SetActive(false);
        PanelManager.instance.PanelEnabler(PanelManager.Screen.SettingsScreen);
        ButtonEnabler(buttons.SettingsBtn);
    }
    
}
