/*
 * Reads an email and a password from two UI inputs, checks both with Validate, stores them on
 * GameManager.instance and starts sign-up through WebServiceManager. When isNewFbUser is false it
 * calls the SignUp service; otherwise it calls FBSignUp. A failed email check and a failed
 * password check show the same "Invalid Entry" popup. SuccessfulSignUp and FailedSignUp react to
 * the outcome by opening the Tutorial1 panel or asking the user to try again.
 */
using UnityEngine;

public class CreateAccountScript : MonoBehaviour
{
    public UIInput email;
    public UIInput password;

    public void Continue()
    {
        if (Validate.IsEmail(email.value))
        {
            // The email is stored before the password is checked, so a rejected password still
            // leaves this email on GameManager.
            GameManager.instance.email = email.value;
            if (Validate.IsUserName(password.value))
            {
                GameManager.instance.password = password.value;
                if (WebServiceManager.instance.isNewFbUser == false)
                {
                    WebServiceManager.instance.CallService(WebServiceManager.serviceName.SignUp);
                }
                else
                {
                    WebServiceManager.instance.FBSignUp();
                }
            }
            else
            {
                LoginScriptReference.instance.ShowPopup("Invalid Entry",string.Empty,"Ok");
            }
        }
        else
        {
            // An invalid email skips the password check entirely.
            LoginScriptReference.instance.ShowPopup("Invalid Entry", string.Empty, "Ok");
        }
    }

    void ShowPopUp()
    {
        EtceteraAndroid.showAlert("Invalid Entry", string.Empty, "Ok");
    }

    public void WhenPasswordInputIsPressed()
    {
        // Switching the input type masks the typed characters from the moment the field is
        // pressed.
        password.inputType = UIInput.InputType.Password;
    }


    public void SuccessfulSignUp()
    {
        PanelEnablerLogin.instance.PanelEnabler("Tutorial1");

    }

    public void FailedSignUp()
    {
        LoginScriptReference.instance.ShowPopup(" ","Please Try Again","OK");
    }
}
