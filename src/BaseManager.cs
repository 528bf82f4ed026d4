using UnityEngine;
using P31;


/// <summary>
/// Kept alive across scene loads. Mute flags come from PlayerPrefs "Sound" and "Music", and a
/// missing key counts as unmuted.
/// </summary>
public class BaseManager : MonoBehaviour
{
	
	/*************** VARIABLES ******************/
	#region Variables
	/** Echtzeit-Singleton des Scripts. */
	private static BaseManager _instance = null;

	/** Sound muted? */
	internal bool isSoundMute;
	
	/** Music muted? */
	internal bool isMusicMute;
	
	
	/** Background-Musik. */
	public AudioClip backgroundMusic;
	/** Globale Hintergrund-Musik, wenn angespielt. */
	internal static GameObject globalMusic;
	/** Clip fuer das Ein- und Ausblenden der Hintergrund-Musik. */
	public AnimationClip fadeClip;
	
	/** Sound, der beim Aktivieren eines Supplements passiert. */
	public AudioClip sfxActivateSupplement;
	/** Sound, der passiert, wenn die Leute essen. */
	public AudioClip sfxEatingSound;
	/** Sound, der beim Klicken auf einen alten Button in Graustufen passiert. */
	public AudioClip sfxBtnDisabled;
	/** Gluecksfanfare, wenn man aufsteigt. */
	public AudioClip sfxLevelingUp;
	/** Sound beim Klicken auf einen Button. */
	public AudioClip sfxBtnClick;
	/** Gluecksfanfare, wenn man einkauft. */
	public AudioClip sfxPurchase;
	/** Fanfare, wenn man in einer Aktion Muenzen bekommt. */
	public AudioClip sfxEarnCoins;
	public AudioClip sfxRR;
	#endregion
	
	/*************** PROPERTIES ******************/
	#region Properties
	public static BaseManager instance {
		get {
			// Unity's bool check also treats a destroyed instance as missing, so a fresh one is
			// found or created.
			if (!_instance) {
				_instance = FindObjectOfType(typeof(BaseManager)) as BaseManager;
				if (!_instance) {
					var obj = new GameObject();
					obj.name = "BaseManager";
					_instance = obj.AddComponent(typeof(BaseManager)) as BaseManager;
					DontDestroyOnLoad(obj);
				}
			}
			return _instance;
		}
	}
	#endregion
	
	/*************** AWAKE ******************/
	#region Awake-Method
	
	private void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else if (this != _instance) {
			// Destroy only takes effect at frame end, so the rest of Awake still runs for the
			// copy.
			Destroy(gameObject);
		}
		// Handy handling.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Get Sound.
		if (PlayerPrefs.GetInt("Sound", 1) == 0)
		{
			isSoundMute = true;
			// Settings toggles are set only while build index 3 is loaded, so MainScriptReference
			// is used only there.
			if (Application.loadedLevel == 3)
				MainScriptReference.instance.settingScreenHandler.soundToggle.startsActive = false;
				
		}
		else
		{
			isSoundMute = false;
			if (Application.loadedLevel == 3)
				MainScriptReference.instance.settingScreenHandler.soundToggle.startsActive = true;
		}
		// Get Music.
		if(PlayerPrefs.GetInt("Music", 1) == 0)
		{
			isMusicMute = true;
			if(Application.loadedLevel == 3)
				MainScriptReference.instance.settingScreenHandler.musicToggle.startsActive = false;
			// The music object is made in IntroSceneManager.Start and may not exist yet during
			// this Awake.
			if(globalMusic)
				globalMusic.GetComponent<AudioSource>().mute = true;
		}
		else
		{
			isMusicMute = false;
			if(Application.loadedLevel == 3)
				MainScriptReference.instance.settingScreenHandler.musicToggle.startsActive = true;
			if(globalMusic)
				globalMusic.GetComponent<AudioSource>().mute = false;
		}
	}
	#endregion	
	/*************** PLAY-AUDIO-METHODEN ******************/
	#region SFX/Music
	public void ActivateSupplement() {
		AudioHelper.CreatePlayAudioObject(sfxActivateSupplement);
	}
	
	public void EatingSound() {
		AudioHelper.CreatePlayAudioObject(sfxEatingSound);
	}

	public void BtnDisabled() {
		AudioHelper.CreatePlayAudioObject(sfxBtnDisabled);
	}
	
	public void LevelingUp() {
		AudioHelper.CreatePlayAudioObject(sfxLevelingUp);
	}

	public void BtnClick() {
		AudioHelper.CreatePlayAudioObject(sfxBtnClick);
	}

	public void Purchase() {
		AudioHelper.CreatePlayAudioObject(sfxPurchase);
	}
	
	public void EarnCoins() {
		AudioHelper.CreatePlayAudioObject(sfxEarnCoins);
	}
	
	public void RR() {
		AudioHelper.CreatePlayAudioObject(sfxRR);
	}
	#endregion
}
