/*
 * Drives the character close-up view. ZoomEyeBtnPressed turns an inspect mode on or off, the front
 * and back buttons turn the character, and body-part buttons zoom the camera onto a chosen muscle.
 * ZoomBtnPressed picks a target position and sets zoom, and FixedUpdate then animates the zoom
 * camera's orthographic size and the character's position on each physics step. A double tap calls
 * Reset to restore the original camera size and position. Other scene objects are reached through
 * MainScriptReference, CharacterManager and GameManager.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
	/// <summary>
	/// True while inspect mode is on; FixedUpdate does nothing otherwise.
	/// </summary>
	private bool isActive;

	/// <summary>
	/// Set by a body-part button and cleared once the camera reaches minZoom, or by Reset.
	/// </summary>
	private bool zoom;

	/// <summary>
	/// Which side faces the camera; CheckForRotation shows that side's body-part buttons.
	/// </summary>
	private bool front;
	private bool back;

	/// <summary>
	/// Orthographic size range for zoomCam: 1 when out, 0.2 when fully zoomed.
	/// </summary>
	private float maxZoom = 1f;
	private float minZoom = 0.2f;
	/// <summary>
	/// A zoom takes lerpTime/speed of fixed time, 1 / 0.75 ≈ 1.33 seconds.
	/// </summary>
	private float lerpTime = 1f;
	private float speed = 0.75f;

	private Vector3 moveToPos;
	/// <summary>
	/// Zoom progress in seconds, capped at lerpTime and cleared only by Reset.
	/// </summary>
	private float curLerpTime;
	/// <summary>
	/// Character world position captured at Start, restored on leaving inspect mode and on Reset.
	/// </summary>
	private Vector3 originalPos;

    public GameObject zoomBtn;
    public GameObject zoomFrontBtn;
    public GameObject zoomBackBtn;

	void Start()
    {
        originalPos = CharacterManager.instance.character.transform.position;
        GameManager.instance.Deactivate(zoomFrontBtn, zoomBackBtn);
        zoomBtn.SetActive(true);
	}

    public void ZoomEyeBtnPressed()
    {
        MainScriptReference.instance.OnCLick();

        // Entering stops the home idle animation and hides the top and bottom bars and the home
        // buttons and popups. It then shows both sides' body buttons and sets front, so the next
        // FixedUpdate step hides the back ones.
        if (!isActive)
        {
            MainScriptReference.instance.homeScreenHandler.CancelAnimationInvoke();
            MainScriptReference.instance.topBottomPanel.SetActive(false);
            GameManager.instance.Deactivate(MainScriptReference.instance.homeScreenHandler.achievementBtn, MainScriptReference.instance.homeScreenHandler.accountBtn, MainScriptReference.instance.homeScreenHandler.achievementPopup, MainScriptReference.instance.homeScreenHandler.myAccPopUp);
            GameManager.instance.Activate(zoomBackBtn, zoomFrontBtn);
            SetBtnActive();
            isActive = true;
            front = true;
        }
        else
        {
            // Leaving restores camera size, position and a 180-degree yaw, brings back the home UI
            // and clears every flag.
            MainScriptReference.instance.homeScreenHandler.PlayRandomHomeScreenIdleAnimation();
            MainScriptReference.instance.zoomCam.orthographicSize = maxZoom;
            CharacterManager.instance.character.transform.position = originalPos;
            GameManager.instance.Deactivate(zoomBackBtn, zoomFrontBtn);
            zoomBtn.SetActive(true);
            MainScriptReference.instance.topBottomPanel.SetActive(true);
            GameManager.instance.Activate(MainScriptReference.instance.homeScreenHandler.achievementBtn, MainScriptReference.instance.homeScreenHandler.accountBtn);
            SetBtnDeactive();
            CharacterManager.instance.character.transform.rotation = Quaternion.Euler(CharacterManager.instance.character.transform.rotation.x, 180, CharacterManager.instance.character.transform.rotation.z);
            isActive = false;
            front = false;
            back = false;
        }
    }

	public void ZoomBtnPressed(GameObject obj)
	{
        CallActiveBtn(obj.name);
	}

    void CallActiveBtn(string btnName)
    {
        // Maps the pressed button's GameObject name to a local position for the character, and
        // every target uses z -2000. A name with no case leaves moveToPos and zoom unchanged.
        switch (btnName)
        {
            case "Quads":
                moveToPos = new Vector3(37, -236, -2000);
                zoom = true;
                break;
            case "Forearms":
                moveToPos = new Vector3(-59, -291, -2000);
                zoom = true;
                break;
            case "Shoulders":
                moveToPos = new Vector3(-53, -422, -2000);
                zoom = true;
                break;
            case "Biceps":
                moveToPos = new Vector3(75, -381, -2000);
                zoom = true;
                break;
            case "Pecs":
                moveToPos = new Vector3(0, -441, -2000);
                zoom = true;
                break;
            case "Abs":
                moveToPos = new Vector3(0, -360, -2000);
                zoom = true;
                break;
            case "Calves":
                moveToPos = new Vector3(41, -97, -2000);
                zoom = true;
                break;
            case "Upperback":
                moveToPos = new Vector3(0, -444, -2000);
                zoom = true;
                break;
            case "Lowerback":
                moveToPos = new Vector3(0, -353, -2000);
                zoom = true;
                break;
            case "Triceps":
                moveToPos = new Vector3(-57, -362, -2000);
                zoom = true;
                break;
            case "Hamstrings":
                moveToPos = new Vector3(31, -235, -2000);
                zoom = true;
                break;
            case "Glutes":
                moveToPos = new Vector3(0, -266, -2000);
                zoom = true;
                break;
        }
    }

	public void FrontBtnPressed()
	{      
        MainScriptReference.instance.OnCLick();
        front = true;
        back = false;
        // Yaw 180 shows the front; BackBtnPressed uses 0 for the back.
        CharacterManager.instance.character.transform.rotation = Quaternion.Euler(CharacterManager.instance.character.transform.rotation.x, 180, CharacterManager.instance.character.transform.rotation.z);
        
	}

	public void BackBtnPressed()
	{
        MainScriptReference.instance.OnCLick();

        front = false;
        back = true;
        CharacterManager.instance.character.transform.rotation = Quaternion.Euler(CharacterManager.instance.character.transform.rotation.x, 0, CharacterManager.instance.character.transform.rotation.z);
    }

	private void FixedUpdate()
    {
		// Runs in FixedUpdate, so zoom advances per physics step by fixedDeltaTime.
		if (isActive) 
		{
			// CheckForRotation re-shows the facing side's buttons each step. The checks below hide
			// them again while zooming or zoomed in, so they stay visible only at full size.
			CheckForRotation ();

			// This test comes before the zoom step, so the step that reaches 0.2 still runs and
			// zoom is switched off on the next one.
			if(MainScriptReference.instance.zoomCam.orthographicSize <= minZoom)
			{
				zoom = false;
                SetBtnDeactive();
			}

			if (zoom) 
			{
				SetBtnDeactive();
                // The front, back and zoom buttons stay hidden while the zoom runs; Reset brings
                // them back.
                GameManager.instance.Deactivate(zoomBackBtn, zoomBtn, zoomFrontBtn);
				
				curLerpTime += Time.fixedDeltaTime * speed;
				
				if (curLerpTime > lerpTime) 
				{
					curLerpTime = lerpTime;
				}
				
				// perc runs from 0 to 1, so with curLerpTime 0.5 the camera size is Lerp(1, 0.2,
				// 0.5) = 0.6.
				float perc = curLerpTime/lerpTime;
				
                MainScriptReference.instance.zoomCam.orthographicSize = Mathf.Lerp(maxZoom, minZoom, perc);
                // The position lerps from its current value each step rather than from a fixed
                // start, so it closes on moveToPos faster as perc grows and lands on it at perc 1.
                CharacterManager.instance.character.transform.localPosition = Vector3.Lerp(CharacterManager.instance.character.transform.localPosition, moveToPos, perc);
			}
		
			// A single-finger double tap resets the zoom, but only while inspect mode is on.
			if (Input.touchCount == 1) 
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began) 
				{
					if(Input.GetTouch(0).tapCount == 2)
					{
						Reset();
					}
				}
			}
		}
    }

    void SetBtnActive()
    {
        MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(true));
        MainScriptReference.instance.back.ForEach(x => x.gameObject.SetActive(true));
    }

    void SetBtnDeactive()
    {
        MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(false));
        MainScriptReference.instance.back.ForEach(x => x.gameObject.SetActive(false));
    }

    void CheckForRotation()
    {
        if (front)
        {
            MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(true));
            MainScriptReference.instance.back.ForEach(x => x.gameObject.SetActive(false));
        }
        if (back)
        {            
            MainScriptReference.instance.back.ForEach(x => x.gameObject.SetActive(true));
            MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(false));
        }
    }

	/// <summary>
	/// Restores the facing side's buttons and the three zoom buttons, clears the zoom state and
	/// puts back camera size and original position, leaving inspect mode on.
	/// </summary>
	private void Reset()
	{
        CheckForRotation();
        GameManager.instance.Activate(zoomBackBtn, zoomBtn, zoomFrontBtn);
		zoom = false;
		
		curLerpTime = 0f;
		moveToPos = Vector3.zero;
        MainScriptReference.instance.zoomCam.orthographicSize = maxZoom;
        CharacterManager.instance.character.transform.position = originalPos;
	}
}
