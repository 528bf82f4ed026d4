/*
 * Shared holder for the login scene's screen scripts, fader and UI camera, plus helpers that show
 * and hide an Android progress dialog and alert popups. The instance property finds or creates the
 * component and Awake destroys extra copies. Unlike the game-scene singletons, it is not kept
 * across scene loads.
 */
using UnityEngine;

public class LoginScriptReference : MonoBehaviour
{
    static LoginScriptReference _instance = null;
    public static LoginScriptReference instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(LoginScriptReference)) as LoginScriptReference;

                if (!_instance)
                {
                    GameObject obj = new GameObject();
                    obj.name = "LoginScriptReferenceManager";
                    _instance = obj.AddComponent(typeof(LoginScriptReference)) as LoginScriptReference;
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            if (this != _instance)
            {
                Destroy(gameObject);
            }
        }
    }

    //External References
    public NameUrChampScript nameUrChampScript;
    public LoginHandlerScript loginHnadler;
    public CreateAccountScript createAcc;
    public ForgotPassWordScript forgot;

    public UITweener fader;

    public UICamera loginCam;

    public void ShowProgressBar()
    {
        // Calls HideProgressBar first, which re-enables the camera and closes any open dialog. It
        // then disables the login camera so its NGUI input stops while the dialog shows.
        HideProgressBar();
        loginCam.enabled = false;
        EtceteraAndroid.showProgressDialog("Creating", "We are mentally and physically preparing your character...");
    }

    public void HideProgressBar()
    {
        // Turning the camera back on restores touch input to the login UI.
        loginCam.enabled = true;
        EtceteraAndroid.hideProgressDialog();
    }

    public void ShowPopup(string msg)
    {
        // Prefixing string.Empty turns a null message into an empty string before it reaches the
        // alert.
        EtceteraAndroid.showAlert("ALAS", string.Empty+msg, "OK");
    }

    public void ShowPopup(string title, string msg, string okBtnName)
    {
        EtceteraAndroid.showAlert(title, msg, okBtnName);
    }
}
