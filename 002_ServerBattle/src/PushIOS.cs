/*
 * Declares an empty MonoBehaviour component that adds no fields or behaviour.
 */
using UnityEngine;

public class PushIOS : MonoBehaviour {

}
