/*
 * Turns the character to face front or back when the user drags horizontally over a UI object
 * tagged "Scroll" while the train state is selection. It also shows the matching front or back
 * object list and hides the other one.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour
{
	private Camera cam;
	internal bool isEnabled = true;

	private void Start()
	{
		if (!cam)
		{
			cam = FindObjectOfType<Camera>();
		}
	}
	private void OnGUI()
	{
		if (isEnabled)
		{
			if (UICamera.hoveredObject != null && UICamera.hoveredObject.CompareTag("Scroll"))
			{
				Event current = Event.current;
				if (current.isMouse)
				{
					if (current.type == EventType.MouseDrag && GameManager.instance.trainState == GameManager.TrainState.selection)
					{
						// Only a drag step larger than 20 pixels counts. A delta of +25 shows the
						// front, -25 shows the back, and 10 does nothing.
						if (current.delta.x > 20f)
						{
							current.delta = Vector2.zero;
							MainScriptReference.instance.animHandler.HandleEnumValue(AnimationHandler.CharacterRotation.Straight);
							MainScriptReference.instance.front.ForEach(x => {
								x.gameObject.SetActive(true);
							});
							MainScriptReference.instance.back.ForEach(x => {
								x.gameObject.SetActive(false);
							});
						}
						else if (current.delta.x < -20f)
						{
							current.delta = Vector2.zero;
							MainScriptReference.instance.animHandler.HandleEnumValue(AnimationHandler.CharacterRotation.Backward);
							MainScriptReference.instance.back.ForEach(x => {
								x.gameObject.SetActive(true);
							});
							MainScriptReference.instance.front.ForEach(x => {
								x.gameObject.SetActive(false);
							});
						}
					}
				}
				// The delta is cleared on every event over a Scroll object, whether or not it
				// turned the character.
				current.delta = Vector2.zero;
			}
		}
	}
}
