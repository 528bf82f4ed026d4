/*
 * Tracks whether the device can reach the internet by fetching a fixed web page in a coroutine and
 * storing the outcome in thereIsConnection, unless offline mode is switched on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InternetStatus : MonoBehaviour
{
    public bool enableOffLineMode;

    public static InternetStatus instance;
    bool thereIsConnection;
    void Awake()
    {
        instance = this;
        StartCoroutine(TestConnection());
    }

    IEnumerator TestConnection()
    {
        WWW www = new WWW("https://www.google.com");
        yield return www;
        // No error text means the request completed, which counts as connected.
        if (www.error == null || www.error == string.Empty)
        {         
            thereIsConnection = true;
        }
        else
        {
            thereIsConnection = false;
            print("Network not avalable" + www.error + "$$$");
        }
    }

    internal bool CheckInternet()
    {
        // Starts a fresh test but returns at once, so the value returned is the one left by the
        // last completed test.
        if (!enableOffLineMode)
        {
            StartCoroutine(TestConnection());
            return thereIsConnection;
        }
        else
        {
            print("INTERNET NOT CHECKING");
            // In offline mode no request is made and the answer is always false.
            return false;
        }
    }
}
