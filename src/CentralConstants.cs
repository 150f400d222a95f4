/*
 * Serializable holder for a single readonly string, which can be set only in a field initializer
 * or constructor.
 */
using UnityEngine;


[System.Serializable]
public class CentralConstants
{
    public readonly string APPODEAL_ANDROID_KEY;
}
