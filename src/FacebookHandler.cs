/*
 * Awake calls CallFBInit only while isFbInitCalledOnce is false and sets that flag first; the
 * login button starts Facebook login and sets isLoggedThroughFB.
 */
using UnityEngine;

public class FacebookHandler : MonoBehaviour
{

    void Awake()
    {
        if (!FacebookManager.instance.isFbInitCalledOnce)
        {
            FacebookManager.instance.isFbInitCalledOnce = true;
            FacebookManager.instance.CallFBInit();
        }
    }

    public void LoginBtnPressed()
    {
        FacebookManager.instance.CallFBLogin();
        FacebookManager.instance.isLoggedThroughFB = true;
    }
    
}
