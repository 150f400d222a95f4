/*
 * Pages through Panels one at a time with wrap-around, and returns to the first page whenever it
 * is enabled.
 */
using UnityEngine;

/// <summary>
/// Level Selection sub menu controller.
/// </summary>
public class LevelSelectionSubMenuController : MonoBehaviour
{
    public GameObject[] Panels;

    int index = 0;
	
	void OnEnable ()
    {
        index = 0;
        ActiveOnIndex();
	}

    void OnDisable()
    {
        index = 0;
    }

    public void Next()
    {
        index++;
        // Going past the end wraps around: with 3 panels, index 2 becomes 0.
        index %= Panels.Length;
        ActiveOnIndex();
    }

    public void Previous()
    {
        index--;
        // Stepping back from 0 wraps to the last panel.
        if(index < 0)
        {
            index = Panels.Length - 1;
        }
        ActiveOnIndex();
    }

    void ActiveOnIndex()
    {
        // Every panel is hidden first, so only Panels[index] stays active.
        DisableAll();
        Panels[index].SetActive(true);
    }

    void DisableAll()
    {
        foreach(GameObject obj in Panels)
        {
            obj.SetActive(false);
        }
    }
}
