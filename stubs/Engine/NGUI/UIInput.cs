// Stand-in for NGUI's UIInput (the UI kit is not available here).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }

	public InputType inputType = InputType.Standard;

	/// <summary>The typed text, kept as written (null included).</summary>
	public string value { get; set; } = "";
}
