/*
 * Holds a single int in the Inspector on a GameObject.
 */
using UnityEngine;

public class DummyIntValue : MonoBehaviour {
    public int value;
}
