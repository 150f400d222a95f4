/*
 * Holds a single string in the Inspector on a GameObject.
 */
using UnityEngine;

class DummyString : MonoBehaviour {
    public string value;
}
