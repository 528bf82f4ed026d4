// Stand-in for NGUI's UICamera (the UI kit is not available here).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The object under the finger or mouse; the player sets it.</summary>
	public static GameObject hoveredObject;
}
