// Stand-in for NGUI's widgets UIWidget, UILabel and UISprite (the UI kit is not available here).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	float mAlpha = 1f;

	/// <summary>Opacity, kept in 0..1.</summary>
	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	/// <summary>The label's text; null is kept as "".</summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	float mFill = 1f;

	public string spriteName;

	/// <summary>How much of the sprite is drawn, kept in 0..1.</summary>
	public float fillAmount
	{
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}
}
