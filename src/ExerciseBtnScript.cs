using UnityEngine;

public class ExerciseBtnScript : MonoBehaviour
{
	/// <summary>
	/// Chooses the exercise of the pressed item (named after its exe_name by CreateItems) and opens
	/// the rep, weight or cardio popup for its type.
	/// </summary>
	private void OnClick()
	{
		TrainScreenHandler trainScreen = MainScriptReference.instance.trainScreenHandler;
		GameManager.GetExerciseNameEntity exercise = GameManager.instance.getExerciseNameEntityList.Find(item => item.exe_name == gameObject.name);
		if (exercise == null)
		{
			return;
		}

		trainScreen.exe_id = exercise.exe_id;
		trainScreen.exe_name = exercise.exe_name;
		trainScreen.exe_type = exercise.type;

		// The exercise name is the animation's name. Cardio starts on "run", as the cardio scroll
		// does until run, jog or sprint is centred; exerName names the cardio that Train sends.
		GameManager.instance.AnimName = exercise.exe_name;
		if (exercise.type == "C" && exercise.exe_name != "run" && exercise.exe_name != "jog" && exercise.exe_name != "sprint")
		{
			GameManager.instance.AnimName = "run";
		}
		trainScreen.SetMuscleGroupSprites(GameManager.instance.AnimName);

		switch (exercise.type)
		{
			case "N":
				GameManager.instance.ActivatePopUp(trainScreen.selectRepPopUp);
				WebServiceManager.instance.CallCheckUserPotential(exercise.exe_id, exercise.type);
				break;
			case "W":
				GameManager.instance.ActivatePopUp(trainScreen.selectWeightPopUpW);
				WebServiceManager.instance.CallCheckUserPotential(exercise.exe_id, exercise.type);
				break;
			case "C":
				trainScreen.exerName = GameManager.instance.AnimName;
				GameManager.instance.ActivatePopUp(trainScreen.cardioPopUp);
				trainScreen.CallCardioDrag();
				break;
		}
	}
}
