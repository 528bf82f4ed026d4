/*
 * Declares an empty plain class, separate from Unity's MonoBehaviour despite the similar name.
 */
using UnityEngine;

public class Monobehaviour {


}
