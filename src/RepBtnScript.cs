using UnityEngine;

public class RepBtnScript : MonoBehaviour
{
	/// <summary>
	/// Sets the training rep or weight count from the number shown on the pressed scroll button.
	/// </summary>
	private string number;

	private int i;

	/// <summary>
	/// Called when a button is pressed and set the Scroll buttons to a selected vlaue.
	/// </summary>
	private void OnClick()
	{
		// The first child's label holds the count: a whole number of reps, or a weight such as 7.5.
		number = gameObject.transform.GetChild(0).gameObject.GetComponent<UILabel>().text;
		// Which count is set depends only on the grandparent's name matching exactly.
		if (gameObject.transform.parent.transform.parent.name == "Weight Scroll View")
		{
			MainScriptReference.instance.trainScreenHandler.weightCount = float.Parse(number);
		}
		else
		{
			MainScriptReference.instance.trainScreenHandler.repCount = int.Parse(number);
		}
	}
}
