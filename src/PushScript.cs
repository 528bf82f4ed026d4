/*
 * While enabled, subscribes to square's static OnTransformSet event and logs when it fires. It
 * also draws a "Send" button that raises the event through the assigned square.
 */
using UnityEngine;

public class PushScript : MonoBehaviour {
	public square Sqr;
	void HandleOnTransformSet()
	{
		Debug.Log ("Event was called");
	}
	void OnEnable()
	{
		square.OnTransformSet += HandleOnTransformSet;
	}
	void  OnDisable()
	{
		// Unsubscribing here stops the static event from keeping a reference to a disabled
		// instance.
		square.OnTransformSet -= HandleOnTransformSet;
	}
	void OnGUI () {
		if(GUI.Button(new Rect(100, 100, 50, 50), "Send"))
			Sqr.RaiseEvent ();
	}
}
