/*
 * Persistent hub for the main game scene: it holds references to screen handlers, panels, cameras
 * and notifications, and drives the startup data load. Awake keeps a single instance and queues
 * the WebServiceManager coroutines that fetch access, user, meal, muscle and supplement data.
 * CallServices runs those one after another, while the character is spawned straight away. A
 * one-minute repeater, started and stopped from outside, advances meal and supplement timers
 * locally. ShowFader plays a short fade over the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MainScriptReference : MonoBehaviour
{
	static MainScriptReference _instance = null;
	public static MainScriptReference instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(MainScriptReference)) as MainScriptReference;

				if (!_instance)
				{
					GameObject obj = new GameObject ();
					obj.name = "MainScriptReference";
                    _instance = obj.AddComponent (typeof(MainScriptReference)) as MainScriptReference;
					DontDestroyOnLoad (obj);
				}
			}

			return _instance;
		}
	}

    public GameObject topBottomPanel;

    bool isStartRepeater;

    public UISprite Fader;
    public EatScreenHandler eatScreenHandler;
    public TrainScreenHandler trainScreenHandler;

    public GameObject SelectRepPanel;
    public GameObject SelectWeightPanel;
    public GameObject CardioPanel;

    public AnimationHandler animHandler;

    public TopPanelMover topPanelMover;

    internal RotatorScript rotatorScript;

    public SleepScreenController sleepScreenController;

    public BottomBarController bottomBarController;

    public WorkScreenHandler workScreenHandler;
    
    public ShopScreenController shopScreenController;
    public SettingScreenHandler settingScreenHandler;
    public HomeScreenHandler homeScreenHandler;

    public PinchZoom pinchZoom;
    public RestoreReviveHandler restoreReviveHandler;

    public UICamera uiCam;
    public UICamera topDownCam;
    public Camera zoomCam;

    public List<GameObject> front = new List<GameObject>();
    public List<GameObject> back = new List<GameObject>();
    public List<GameObject> BodyButtons = new List<GameObject>();

    private float faderSpeed = 0.5f;

    public GameObject HomeScreen;
    public GameObject TrainScreen;

    public GameObject Anchor;

    public ELANNotification notificationAt30;
    public ELANNotification notificationAt24Hr;
    public ELANNotification notificationAt48Hr;
    public ELANNotification notificationAt72Hr;
    public ELANNotification notificationEnergyRestored;

    /// <summary>
    /// Startup requests to run in order; CallServices dequeues them one at a time.
    /// </summary>
    internal Queue<IEnumerator> processQueue = new Queue<IEnumerator>();

    void Awake()
    {
        // Runs before the duplicate check, so even a copy that is about to be destroyed closes the
        // progress bar.
        WebServiceManager.instance.HideProgressBar();

        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // A duplicate destroys itself and returns, so it queues no requests and spawns no
            // second character.
            if (this != _instance)
            {
                Destroy(gameObject);
                return;
            }
        }

        // Order matters, because each entry starts only after the previous coroutine has finished,
        // with access fetched first.
        processQueue.Enqueue(WebServiceManager.instance.UserGetAcces());
		processQueue.Enqueue (WebServiceManager.instance.UserInfoDetail ());
		processQueue.Enqueue (WebServiceManager.instance.GettingMealSnackInBackGround ());
		processQueue.Enqueue (WebServiceManager.instance.UserMuscleDetailInBackground ());
        processQueue.Enqueue(WebServiceManager.instance.CheckSupplementStatus());

        // Only scene index 3 also checks hunger values.
        if (Application.loadedLevel == 3)
        {
            processQueue.Enqueue(WebServiceManager.instance.BGCheckHungerValues());
        }

        // The queue runs in the background; SpawnCharacter below runs straight away, not after the
        // requests finish.
        StartCoroutine(CallServices());

        CharacterManager.instance.SpawnCharacter();
    }

    internal IEnumerator CallServices()
    {
        // Each pass takes the next request and waits for its coroutine to complete. The count is
        // checked again every time, so entries added while one is running are still picked up, and
        // the loop ends as soon as the queue is empty.
        while (true)
        {
            if (processQueue.Count > 0)
            {
                yield return StartCoroutine(processQueue.Dequeue());
            }
            else
            {
                if (processQueue.Count == 0)
                {
                    break;
                }
                else
                {
                    yield return null;
                }
            }
        }
    }

    void Start()
    {
        // The newUser flag sends the two hunger push calls once and is then deleted, so later
        // starts skip them.
        if (PlayerPrefs.HasKey("newUser"))
        {
            WebServiceManager.instance.CallUserHungerPush();
            WebServiceManager.instance.CallUpdateHungerPush();
            PlayerPrefs.DeleteKey("newUser");
        }

        bottomBarController.HomeScreen();

        CharacterManager.instance.ExerciseBtnReference();

        CharacterManager.instance.ResetCharacter(false);
        // Cached after ResetCharacter, from the character CharacterManager holds at that moment.
        rotatorScript = CharacterManager.instance.character.GetComponent<RotatorScript>();
    }

    public void OnCLick()
    {
        BaseManager.instance.BtnClick();
    }

	void OnApplicationPause(bool pauseStatus)
	{
		// A false pauseStatus means the app is resuming, so user info is refreshed in the
		// background.
		if (!pauseStatus)
		{
			WebServiceManager.instance.CallUserInfoDetailInBackground ();
		}
	}

	public void StartRepeater()
	{
		// The flag stops a second InvokeRepeating, which would make Repeater fire twice a minute.
		if (!isStartRepeater)
		{
			isStartRepeater = true;
			// First call after 60 seconds, then every 60 seconds.
			InvokeRepeating("Repeater", 60, 60);
		}
	}

	public void StopRepeater()
	{
		if (isStartRepeater)
		{
			isStartRepeater = false;
			CancelInvoke("Repeater");			
		}
	}

	void Repeater()
	{
		// Each meal or snack with status "1" gains 60 seconds, and the eat screen refreshes its
		// food state once for each such item.
		for (int i = 0; i < GameManager.instance.gettingMealSnackList.Count; i++)
		{
			if (GameManager.instance.gettingMealSnackList[i].status.Equals("1"))
			{
				GameManager.instance.gettingMealSnackList[i].totalTimeInSec += 60;
				MainScriptReference.instance.eatScreenHandler.setFoodState();
			}
		}

		// A running supplement with status "0" loses 60 seconds. The percentage left is remaining
		// seconds over hours in seconds: with hours 2 (7200 s) and 3600 s left, 3600*100/7200 =
		// 50, so the bar size becomes 0.5.
		if (GameManager.instance.runingSupplementDetail != null && GameManager.instance.runingSupplementDetail.status.Equals("0"))
		{
			GameManager.instance.runingSupplementDetail.totalRemainSeconds -= 60;
			GameManager.instance.runingSupplementDetail.remainingTimePercentage = ((GameManager.instance.runingSupplementDetail.totalRemainSeconds * 100) / (GameManager.instance.runingSupplementDetail.hours * 60 * 60f));
			float remainingTimePercentage = GameManager.instance.runingSupplementDetail.remainingTimePercentage;

			// Hours of 0 with a nonzero remainder divides by zero and gives infinity; the local
			// value is then treated as 0, which also hides the bar.
			if (Single.IsInfinity(remainingTimePercentage))
			{
				remainingTimePercentage = 0F;
			}

			instance.eatScreenHandler.SupplementBar.GetComponent<UIScrollBar>().barSize = remainingTimePercentage / 100f;

			// Once the time left reaches 0 or below, the supplement bar is hidden.
			if (remainingTimePercentage <= 0)
			{
				instance.eatScreenHandler.HideSupplementBar();
			}
		}
	}

    public void ShowFader()
    {
        StartCoroutine(FadeTo());
    }

    IEnumerator FadeTo()
    {
        Fader.fillAmount = 1;
        Fader.gameObject.SetActive(true);

        // t drops by deltaTime/faderSpeed each frame, so with faderSpeed 0.5 the fade lasts about
        // half a second; the loop stops once t passes -0.02.
        for (float t = 1f; t >= -0.02f; t -= Time.deltaTime / faderSpeed)
        {
            Fader.fillAmount = t;
            Fader.alpha = t;
            yield return null;
        }

        // After hiding the fader, fillAmount is put back to 1 so the next call starts full.
        Fader.fillAmount = 0;
        Fader.gameObject.SetActive(false);
        Fader.fillAmount = 1;
    }
}
