/*
 * Declares a static event shared by all square instances; RaiseEvent invokes it only when a
 * handler is attached.
 */
using UnityEngine;

public class square : MonoBehaviour {
	public delegate void TransformSetter();
	public static event TransformSetter OnTransformSet;
	public void RaiseEvent()
	{
		if (OnTransformSet != null)
			OnTransformSet ();
	}
}
