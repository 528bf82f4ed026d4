/*
 * MonoBehaviour whose FixedUpdate hook does no work on any physics step.
 */
using UnityEngine;

public class AndroidLoginManager : MonoBehaviour {

    void FixedUpdate()
    {
    }
}
