// Stand-in for NGUI's UIToggle (the UI kit is not available here).
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>The state the toggle takes when it starts.</summary>
	public bool startsActive;

	bool mStarted;
	bool mIsActive;

	/// <summary>Before Start this reads and writes startsActive; from Start on, the toggle's own state.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (mStarted) mIsActive = value;
			else startsActive = value;
		}
	}

	void Start()
	{
		mIsActive = startsActive;
		mStarted = true;
	}
}
