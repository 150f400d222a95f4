/*
 * Serializable class that declares no members.
 */
using UnityEngine;

[System.Serializable]
public class CentralVariables
{


}
