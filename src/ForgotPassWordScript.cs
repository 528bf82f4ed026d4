/*
 * Lets the player ask for a password reset by either username or email. Editing one field clears
 * the other. OnSubmit checks whichever field is filled, stores the value on GameManager and calls
 * the matching WebServiceManager service. OnSuccessService and OnFailedService show the Confirm or
 * the Unable panel. Closing Confirm resets the form and loads scene 1. Closing Unable only resets
 * the form.
 */
using UnityEngine;

public class ForgotPassWordScript : MonoBehaviour
{
    public GameObject Confirm;
    public GameObject Unable;

    public UIInput email;
    public UIInput username;


    void Start()
    {
        Confirm.SetActive(false);
        Unable.SetActive(false);
    }

    public void OnEmailChange()
    {
        // Clearing the other field keeps a single identifier for OnSubmit to pick up.
        username.value = null;
    }

    public void OnUsernameChange()
    {
        email.value = null;
    }

    public void OnSubmit()
    {
        // A valid username wins over the email; an invalid or empty username falls through to the
        // email check.
        if (username.value != null && Validate.IsUserName(username.value))
        {
            GameManager.instance.ForgottenUsername = username.value;
            WebServiceManager.instance.CallService(WebServiceManager.serviceName.ForgotPasswordUserName);

        }
        else if (email.value != null && Validate.IsEmail(email.value))
        {
            GameManager.instance.ForgottenEmail = email.value;
            WebServiceManager.instance.CallService(WebServiceManager.serviceName.ForgotPasswordEmail);
        }
        else
        {
            Unable.SetActive(true);
        }
    }


    public void OnSuccessService()
    {
        Confirm.SetActive(true);
    }

    public void OnFailedService()
    {

        Unable.SetActive(true);
    }

    public void OnCloseConfirm()
    {
        LoginScriptReference.instance.fader.PlayForward();
        Confirm.SetActive(false);
        Unable.SetActive(false);
        email.value = null;
        username.value = null;
        Application.LoadLevel(1);
    }

    public void OnCloseUnable()
    {
        Unable.SetActive(false);
        email.value = null;
        username.value = null;
    }

    void FixedUpdate()
    {
        // This check runs in FixedUpdate, so it is polled once per physics step rather than once
        // per rendered frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }
    }

}
