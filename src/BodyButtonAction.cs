using UnityEngine;

/// <summary>
/// This handles a press on a body part button. On the train screen it selects a muscle, and
/// anywhere else it zooms.
/// </summary>
public class BodyButtonAction : MonoBehaviour {

	/// <summary>
	/// Is performed when object info is pressed
	/// </summary>
	public	void	OnClick(){

		// The parent of the anchor tells which screen is showing.
		if(MainScriptReference.instance.Anchor.transform.parent == MainScriptReference.instance.TrainScreen.transform){

			MainScriptReference.instance.OnCLick();

			// The character's transform is saved before the muscle is chosen, so it can be
			// restored after the animation.
			CharacterManager.instance.SaveCharTransform();

			MainScriptReference.instance.trainScreenHandler.MusclePressed(gameObject);

		}else{

			MainScriptReference.instance.OnCLick();

			MainScriptReference.instance.pinchZoom.ZoomBtnPressed(gameObject);
			
		}
	}//method OnClick ends here

}//class BodyButtonAction ends here
