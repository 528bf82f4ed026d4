// Stand-in for NGUI's UIButtonColor and UIButton (the UI kit is not available here).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	State mState = State.Normal;

	/// <summary>The look of the button; setting it only changes the look.</summary>
	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	public virtual void SetState(State state, bool instant)
	{
		mState = state;
	}
}

public class UIButton : UIButtonColor
{
	/// <summary>A disabled button takes no taps and looks Disabled.</summary>
	public bool isEnabled
	{
		get { return enabled; }
		set
		{
			enabled = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}
}
