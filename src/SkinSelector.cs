/*
 * Shows one character preview per gender and skin tone by keeping just one GameObject of Panels
 * active, chosen by name. Each selection writes the tone to GameManager.instance.skinType as 1, 2
 * or 3, and the same number as a string to UserInfoDetailC.user_skin. Gender "M" uses the MSprite
 * panels, and any other value uses the CharF panels. Continue hands gender and skinType to
 * SelectFaceScreenScript.PrepareSelectFaceScreen, where the tone becomes the complexion.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinSelector : MonoBehaviour
{
	/// <summary>
	/// Names are matched exactly, for example LightCharMSprite or CharFDark.
	/// </summary>
	public List<GameObject> Panels = new List<GameObject> ();
	private GameObject panel;
	public SelectFaceScreenScript selectFace;


	void Start ()
	{
		
		// Start applies the light tone without a fade, so the screen opens on tone 1.
		GameManager.instance.skinType = 1;
		UserInfoDetailC.user_skin = "1";

		if (GameManager.instance.gender == "M")
		{
			// Find returns null when no panel has that name, and a null GameObject tests false, so
			// no panel changes even though skinType has already been set.
			if (Panels.Find (item => item.name == "LightCharMSprite"))
			{
				panel = Panels.Find (item => item.name == "LightCharMSprite");
				panel.SetActive (true);
				foreach (var item in Panels)
				{
					// Other panels are compared by name, so a second panel with the chosen name
					// keeps its current state.
					if (item.name != panel.name)
					{
						item.gameObject.SetActive (false);
					}
				}
			}
		} else
		{
			if (Panels.Find (item => item.name == "CharFLight"))
			{
				panel = Panels.Find (item => item.name == "CharFLight");
				panel.SetActive (true);
				foreach (var item in Panels)
				{
					if (item.name != panel.name)
					{
						item.gameObject.SetActive (false);
					}
				}
			}
		}
		

	}

	

	public void SkinSelectionLight ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		GameManager.instance.skinType = 1;
		UserInfoDetailC.user_skin = "1";

		if (GameManager.instance.gender == "M")
		{
			if (Panels.Find (item => item.name == "LightCharMSprite"))
			{
				panel = Panels.Find (item => item.name == "LightCharMSprite");
				panel.SetActive (true);
				foreach (var item in Panels)
				{
					if (item.name != panel.name)
					{
						item.gameObject.SetActive (false);
					}
				}
			}
		} else
		{
			if (Panels.Find (item => item.name == "CharFLight"))
			{
				panel = Panels.Find (item => item.name == "CharFLight");
				panel.SetActive (true);
				foreach (var item in Panels)
				{
					if (item.name != panel.name)
					{
						item.gameObject.SetActive (false);
					}
				}
			}
		}
	}

	public void SkinSelectionMid ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		GameManager.instance.skinType = 2;
		UserInfoDetailC.user_skin = "2";

		if (GameManager.instance.gender == "M")
		{
			if (Panels.Find (item => item.name == "MidCharMSprite"))
			{
				panel = Panels.Find (item => item.name == "MidCharMSprite");
				panel.SetActive (true);
				foreach (var item in Panels)
				{
					if (item.name != panel.name)
					{
						item.gameObject.SetActive (false);
					}
				}
			}
		} else if (Panels.Find (item => item.name == "CharFMid"))
		{
			panel = Panels.Find (item => item.name == "CharFMid");
			panel.SetActive (true);
			foreach (var item in Panels)
			{
				if (item.name != panel.name)
				{
					item.gameObject.SetActive (false);
				}
			}
		}
	}

	public void SkinSelectionDark ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		GameManager.instance.skinType = 3;
		UserInfoDetailC.user_skin = "3";

		if (GameManager.instance.gender == "M")
		{
			if (Panels.Find (item => item.name == "DarkCharMSprite"))
			{
				panel = Panels.Find (item => item.name == "DarkCharMSprite");
				panel.SetActive (true);
				foreach (var item in Panels)
				{
					if (item.name != panel.name)
					{
						item.gameObject.SetActive (false);
					}
				}
			}
		} else
		{
			if (Panels.Find (item => item.name == "CharFDark"))
			{
				panel = Panels.Find (item => item.name == "CharFDark");
				panel.SetActive (true);
				foreach (var item in Panels)
				{
					if (item.name != panel.name)
					{
						item.gameObject.SetActive (false);
					}
				}
			}
		}
	}

	/// <summary>
	/// skinType is passed as the complexion, so a mid tone (2) shows that gender's second scroll
	/// view.
	/// </summary>
	public void Continue ()
	{
		LoginScriptReference.instance.fader.PlayForward ();
		PanelEnablerLogin.instance.PanelEnabler ("Face Type");
		selectFace.PrepareSelectFaceScreen (GameManager.instance.gender, GameManager.instance.skinType);
	}
}
