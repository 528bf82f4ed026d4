/*
 * Boot scene that checks connectivity once and then routes the player. With no saved "user_id" it
 * loads scene 1 asynchronously. With a saved id it posts a userInfoDetail request, copies the
 * returned data fields into UserInfoDetailC and then loads scene 3. The load coroutines write the
 * async progress into loadProgress, and FixedUpdate pushes that value into the progress bar on
 * every step. A network error shows a popup and stays on this scene. A server error_code of "1" or
 * any exception while decoding falls back to scene 1.
 */
using UnityEngine;
using System.Collections;
using System;

public class Loading : MonoBehaviour {

    public UISlider progessbar;
    AsyncOperation async;
    float loadProgress;
	// Use this for initialization
	void Start () {
        
    }

    /// <summary>
    /// Because of the Conditional attribute, calls to this method are removed at compile time
    /// unless the Test symbol is defined.
    /// </summary>
    [System.Diagnostics.Conditional("Test")]
    void TestCall()
    {
        Debug.Log("Holla");
        PlayerPrefs.SetString("user_id", "28");
    }
    /// <summary>
    /// The flag makes the connectivity check and the coroutine start happen only on the first
    /// FixedUpdate.
    /// </summary>
    bool startLoading = true;
	void FixedUpdate () {
        if (startLoading)        
        {
            // StartCoroutine runs the coroutine up to its first yield at once, so it reads
            // GameManager.internetAvailability right after this call, in the same step.
            GameManager.CheckInternetConnection();
            StartCoroutine("DisplayLoadingProgess");
            
            startLoading = false;
        }
        // While the user-info request is in flight, loadProgress stays at its last value; only the
        // two load coroutines change it.
        progessbar.value = loadProgress;
	}

    IEnumerator DisplayLoadingProgess()
    {
        if (GameManager.internetAvailability == GameManager.InternetAvailability.Available)
        {
            if (PlayerPrefs.HasKey("user_id"))
            {
                GameManager.instance.UserId = PlayerPrefs.GetString("user_id");
                StartCoroutine(CrucialDetail());
            }
            else
            {
                async = Application.LoadLevelAsync(1);
                while (!async.isDone)
                {
                    loadProgress = async.progress;
                    // Yielding null resumes on the next frame, so the progress is sampled once per
                    // frame until the load completes.
                    yield return null;
                }
            }
        }
        else
        {
            WebServiceManager.instance.ShowPopup(string.Empty, "Please Check Your Network Connection!", "Dismiss");
        }
    }

    IEnumerator LoadMainGamePlay()        
    {
        async = Application.LoadLevelAsync(3);
        while (!async.isDone)
        {
            loadProgress = async.progress;
            yield return null;
        }

    }

    IEnumerator CrucialDetail()
    {
        WWWForm webForm = new WWWForm();
        webForm.AddField("action", "userInfoDetail");
        webForm.AddField("user_id", GameManager.instance.UserId);
        WWW upload = new WWW("http://admin.gameserver.example/user/post", webForm);
        
        // Yielding on the WWW object suspends the coroutine until the request finishes.
        yield return upload;
        // A null error means only that the transfer succeeded; failures reported by the server
        // come back through error_code in the JSON.
        if (upload.error == null)
        {
            DecodeUserInfoDetail(upload.text);
        }
        else
        {
            WebServiceManager.instance.ShowPopup(string.Empty,"Please Check Your Network Connection!","Dismiss");
        }

    }

    void DecodeUserInfoDetail(string upload)
    {
        try
        {
            System.Collections.IDictionary jsonData = (System.Collections.IDictionary)MiniJSON.JsonDecode(upload);
            // A reply that is not a dictionary, or that lacks any key read below, throws and ends
            // up in the catch block.
            if (jsonData["error_code"].ToString() == "1")
            {
                WebServiceManager.instance.ShowPopup(jsonData["error_msg"].ToString());
                Application.LoadLevel(1);
            }
            else
            {
                System.Collections.IDictionary UserInfoDetail = (System.Collections.IDictionary)jsonData["data"];
                UserInfoDetailC.user_name = UserInfoDetail["user_name"].ToString();
                UserInfoDetailC.user_skin = UserInfoDetail["user_skin"].ToString();
                UserInfoDetailC.user_gender = UserInfoDetail["user_gender"].ToString();
                UserInfoDetailC.user_head = UserInfoDetail["user_head"].ToString();
                UserInfoDetailC.costs_id = UserInfoDetail["costs_id"].ToString();
                UserInfoDetailC.energy = UserInfoDetail["energy"].ToString();
                UserInfoDetailC.hunger = UserInfoDetail["hunger"].ToString();
                UserInfoDetailC.strength = UserInfoDetail["strength"].ToString();
                UserInfoDetailC.level = UserInfoDetail["level"].ToString();
                UserInfoDetailC.costs = UserInfoDetail["costs"].ToString();
                UserInfoDetailC.point = UserInfoDetail["point"].ToString();
                UserInfoDetailC.createdDate = UserInfoDetail["createdDate"].ToString();
                UserInfoDetailC.modifiedDate = UserInfoDetail["modifiedDate"].ToString();
                UserInfoDetailC.time_stamp = UserInfoDetail["time_stamp"].ToString();
                UserInfoDetailC.hunger_values = UserInfoDetail["hunger_values"].ToString();
                UserInfoDetailC.max_energy = UserInfoDetail["max_energy"].ToString();
                UserInfoDetailC.max_exp = UserInfoDetail["max_exp"].ToString();
                // min_exp is filled from the reply's cum_exp field.
                UserInfoDetailC.min_exp = UserInfoDetail["cum_exp"].ToString();
                UserInfoDetailC.work_start_time = UserInfoDetail["work_start_time"].ToString();
                UserInfoDetailC.work_status = UserInfoDetail["work_status"].ToString();
                UserInfoDetailC.work_level = UserInfoDetail["work_level"].ToString();
                UserInfoDetailC.work_differenceInSec = WebServiceManager.instance.StringToSeconds(UserInfoDetail["work_difference"].ToString());
                // work_duration is treated as minutes and truncated to whole seconds: for example,
                // "1.5" gives 1.5 * 60 = 90.
                UserInfoDetailC.work_durationInSec = (int)((float.Parse(UserInfoDetail["work_duration"].ToString())) * 60f);
                UserInfoDetailC.sleep_status = UserInfoDetail["sleep_status"].ToString();

                // Scene 3 loads only after every field above has been copied; an exception at any
                // earlier step skips this.
                StartCoroutine(LoadMainGamePlay());
            }
        }
        catch (Exception)
        {
            // On any decode failure, unused assets are unloaded and a garbage collection runs
            // before returning to scene 1.
            Resources.UnloadUnusedAssets();
            GC.Collect();
            Application.LoadLevel(1);
        }
    }
}
