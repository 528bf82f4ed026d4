using UnityEngine;

public class TopPanelMover : MonoBehaviour
{
	public UIButton collapsedPanelButton;
	public UIButton expandedPanelButton;
	public UIPanel floatingPanel;
	/// <summary>
	/// prePos is the collapsed position, applied in Awake and tweened back to by CallPanelUp.
	/// postPos is the expanded position.
	/// </summary>
	public Vector3 prePos= new Vector3(0, 575f, 0);
	public Vector3 postPos= new Vector3(0, 0f, 0);
	public GameObject blocker;

	public UIScrollBar expBar;
	public UIScrollBar hungerBar;
	public UIScrollBar energyBar;
	public UIScrollBar collapsedHungerBar;
	public UIScrollBar collapsedEnergybar;

	public UILabel LevelValueLabel;
	public UILabel CoinLabel;
	public UILabel StrengthLabel;

	public GameObject topPanel;
	// Use this for initialization
	void Awake ()
	{
		blocker.SetActive(false);
		// Snapping to prePos here means the panel always starts collapsed, with the blocker
		// hidden.
		floatingPanel.gameObject.transform.localPosition = prePos;
	}
	
	public void CallPanelDown()
	{
		// Expanding blocks UI input, requests user details in the background, and then slides the
		// panel down over 0.5 seconds after a 0.1 second delay.
		GameManager.instance.BlockInputUILayer(true);
		WebServiceManager.instance.isBackground=true;
		WebServiceManager.instance.CallUserInfoDetail();
		UITweener tween =TweenPosition.Begin(floatingPanel.gameObject , 0.5f, postPos);
		tween.delay=0.1f;
		tween.method = UITweener.Method.EaseIn;
		collapsedPanelButton.isEnabled=false;
		expandedPanelButton.isEnabled=true;
		blocker.SetActive(true);
		// The collapsed button and the small bars are hidden while the panel is open.
		GameManager.instance.Deactivate(new GameObject[]{collapsedPanelButton.gameObject,collapsedHungerBar.gameObject,collapsedEnergybar.gameObject});
	}
	void CallPanelUp()
	{
		GameManager.instance.BlockInputUILayer(false);
		UITweener tween =TweenPosition.Begin(floatingPanel.gameObject , 0.5f, prePos);
		tween.delay=0.1f;
		tween.method = UITweener.Method.EaseOut;
		expandedPanelButton.isEnabled=false;
		collapsedPanelButton.isEnabled=true;
		blocker.SetActive(false);
		// The string must match the method name exactly. The collapsed widgets reappear 0.5
		// seconds after the slide starts.
		Invoke("ShowCollapsPanelBars",0.5f);
	}
	void ShowCollapsPanelBars()
	{
		GameManager.instance.Activate(new GameObject[]{collapsedPanelButton.gameObject,collapsedHungerBar.gameObject,collapsedEnergybar.gameObject});
	}
	public void UpdateHungerBar()
	{
			float hungervalue=float.Parse(UserInfoDetailC.hunger_values);
			float hungerlevel=float.Parse(UserInfoDetailC.hunger);
			// A zero maximum gives Infinity, or NaN for 0/0, which is reset to 0 below. For
			// example, 30/100 gives 0.3.
			float hungerAmount = hungerlevel/hungervalue;
			if(float.IsInfinity(hungerAmount) || float.IsNaN(hungerAmount))
			{
				hungerAmount=0;
			}
			// Ratios under 0.04 show as an empty bar, so 3/100 gives 0.
			if(hungerAmount<0.04)
			{
				hungerAmount=0;
			}
			
			hungerBar.barSize = hungerAmount;
			collapsedHungerBar.barSize=hungerAmount;
	}
	public void UpdateEnergyBar()
	{
			float energyvalue=float.Parse(UserInfoDetailC.max_energy);
			float energylevel=float.Parse(UserInfoDetailC.energy);
			float energyAmount = energylevel/energyvalue;
			if(float.IsInfinity(energyAmount) || float.IsNaN(energyAmount))
			{
				energyAmount=0;
			}
			if(energyAmount<0.04)
			{
				energyAmount=0;
			}
			energyBar.barSize = energyAmount;
			collapsedEnergybar.barSize=energyAmount;
	}
	public void UpdateExpBar()
	{
		float expBegin = float.Parse(UserInfoDetailC.min_exp);
		float expValue = float.Parse(UserInfoDetailC.experience);
		float expEnd = float.Parse(UserInfoDetailC.max_exp);
		// Progress is measured within the current level. For example, min 100, experience 150 and
		// max 200 give 0.5. Equal min and max give NaN or Infinity, which becomes 0.
		float expAmount = (expValue - expBegin)/(expEnd - expBegin);
		if(float.IsInfinity(expAmount) || float.IsNaN(expAmount))
		{
			expAmount=0;
		}
		expBar.barSize = expAmount;
	}
	/// <summary>
	/// Every value is read from UserInfoDetailC strings, so float.Parse throws if any of them is
	/// not numeric.
	/// </summary>
	public void UpdateBars()
	{
		UpdateHungerBar();
		UpdateEnergyBar();
		UpdateExpBar();
		UpdateAllLevelValue();
	}

	public void UpdateAllLevelValue()
	{
		LevelValueLabel.text=UserInfoDetailC.level;
		CoinLabel.text=UserInfoDetailC.costs;
		StrengthLabel.text=UserInfoDetailC.strength;
	}
}
