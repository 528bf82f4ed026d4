/*
 * Switches the login scene between its UI panels so one shows at a time. Awake collects a UIPanel
 * from each child of the "UI Root" object after the first. PanelEnabler plays the login fader,
 * turns on the panel with the given name and turns the others off.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelEnablerLogin : MonoBehaviour
{

	private static PanelEnablerLogin _instance;
	
	public static PanelEnablerLogin instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(PanelEnablerLogin)) as PanelEnablerLogin;
				
				if (!_instance)
				{
					var obj = new GameObject { name = "PanelManager" };
					_instance = obj.AddComponent(typeof(PanelEnablerLogin)) as PanelEnablerLogin;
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
		
		// Starts at index 1, so the first child of UI Root is never added and PanelEnabler leaves
		// it alone.
		for (int i = 1; i <= root.transform.childCount - 1; i++)
		{
			Panels.Add(root.transform.GetChild(i).gameObject.GetComponent<UIPanel>());
		}
	}

	public void PanelEnabler(string PanelName)
	{
		LoginScriptReference.instance.fader.PlayForward();

		// Matching is by GameObject name. With no match nothing changes, though the fader still
		// plays, and other panels sharing the chosen name are not switched off.
		if (Panels.Find(item => item.name == PanelName))
		{
			panel = Panels.Find(item => item.name == PanelName);
			panel.gameObject.SetActive(true);
			foreach (UIPanel child in Panels)
			{
				if (child.name != panel.name)
				{
					child.gameObject.SetActive(false);
				}
			}
		}
	}

    void OnApplicationQuit()
    {        
        Destroy(gameObject);
    }

    /// <summary>
    /// Disabling this component destroys its GameObject, so it cannot be re-enabled later.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }
}
