/*
 * Switches between two groups of objects: UpdateData hides the Deactivate group and shows the
 * Activate group, and ResetReset does the reverse.
 */
using UnityEngine;

public class ToggleActivate : MonoBehaviour {

    public GameObject[] Activate;
    public GameObject[] Deactivate;

    public void UpdateData()
    {
        // Deactivate is handled first, so an object listed in both arrays ends up active after
        // UpdateData and inactive after ResetReset.
        foreach (GameObject obj in Deactivate)
        {
            obj.SetActive(false);
        }

        foreach (GameObject obj in Activate)
        {
            obj.SetActive(true);
        }
    }

    public void ResetReset()
    {
        foreach (GameObject obj in Deactivate)
        {
            obj.SetActive(true);
        }

        foreach (GameObject obj in Activate)
        {
            obj.SetActive(false);
        }
    }
}
