/*
 * Switches the main scene between its top-level NGUI panels, one per Screen value, and starts or
 * stops the home screen animations to match. Awake gathers the UIPanel of every child of "UI Root"
 * after the first, skipping those on layer 10. PanelEnabler activates the panel whose name equals
 * the enum member's name and deactivates the rest. It then asks the home screen handler to play a
 * sleep or idle animation, or to cancel it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelManager : MonoBehaviour
{
    public Screen screen;
    /// <summary>
    /// Member names must equal the panel GameObject names exactly, since PanelEnabler compares them
    /// through ToString.
    /// </summary>
    public enum Screen
    {
        HomeScreen,
        EatScreen,      
        TrainScreen,
        SleepScreen,
        WorkScreen,
        ShopScreen,
        SettingsScreen,
    }
	private static PanelManager _instance;

	public static PanelManager instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(PanelManager)) as PanelManager;

				if (!_instance)
				{
					var obj = new GameObject { name = "PanelManager" };
                    _instance = obj.AddComponent(typeof(PanelManager)) as PanelManager;
				}
			}

			return _instance;
		}
	}

	private UIRoot root;
	private UIPanel panel;

	public List<UIPanel> Panels = new List<UIPanel>();

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			if (this != _instance)
			{
				Destroy(gameObject);
			}
		}

		root = GameObject.Find("UI Root").GetComponent<UIRoot>();

		// Index 0 is skipped, so the first child of UI Root is never switched by PanelEnabler.
		for (int i = 1; i < root.transform.childCount; i++)
		{
            // Children on layer 10 are never listed, so PanelEnabler does not switch them off.
            if (root.transform.GetChild(i).gameObject.layer != 10)
            {
                Panels.Add(root.transform.GetChild(i).gameObject.GetComponent<UIPanel>());
            }
		}
	}

	public void PanelEnabler(Screen screen)
	{
        if (Panels.Find(item => item.name == screen.ToString()))
		{
            panel = Panels.Find(item => item.name == screen.ToString());
			panel.gameObject.SetActive(true);
			foreach (UIPanel child in Panels)
			{
				if (child.name != panel.name)
				{
					child.gameObject.SetActive(false);
				}
			}
		}

        // Uses panel as left by the last successful match, so if this screen had no matching panel
        // the check reflects the previous one. On the home screen, a sleep_status of "1" plays the
        // sleep animation and anything else plays a random idle.
        if (panel.name == "HomeScreen")
        {
            if (UserInfoDetailC.sleep_status == "1")
            {
                MainScriptReference.instance.homeScreenHandler.PlaySleepAnimaton();
            }
            else
            {
                MainScriptReference.instance.homeScreenHandler.PlayRandomHomeScreenIdleAnimation();
            }
        }
        else
        {
            MainScriptReference.instance.homeScreenHandler.CancelAnimationInvoke();
        }
	}
}
