using UnityEngine;

public class IntroSceneManager : MonoBehaviour
{
	
	/*************** VARIABLES ******************/
	#region Variables
	/** Echtzeit-Singleton des Scripts. */
	internal static IntroSceneManager instance;

	#endregion

	/// <summary>
	/// The first instance persists across loads; later ones are not destroyed.
	/// </summary>
	private void OnEnable()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
	}

	private void Start()
	{
		// Reading BaseManager.instance creates the manager if none exists yet.
		BaseManager.globalMusic = AudioHelper.CreateGetFadeAudioObject(BaseManager.instance.backgroundMusic, true, BaseManager.instance.fadeClip, "Audio-BGMusic");
		// Start the fading-coroutine for the now existing music object.
		StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalMusic, 0.25f));
	}
}
