// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar (the UI kit is not available here).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float mValue;

	/// <summary>How full the bar is, kept in 0..1.</summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
	float mSize = 1f;

	/// <summary>Size of the bar's thumb, kept in 0..1.</summary>
	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
