/*
 * Serializable settings with one flag, isDevelopmentBuild, which defaults to true.
 */
using UnityEngine;

[System.Serializable]
public class GameSettings
{
    public bool isDevelopmentBuild = true;
}
