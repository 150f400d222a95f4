/*
 * On enable, waits half a second and then reveals one star every 0.4 seconds, up to this level's
 * count in DataCentre.StarEarned. Disabling hides the first three stars again.
 */
using UnityEngine;
using System.Collections;

public class BTLevelSelectStarEarnMeta : MonoBehaviour
{
	public GameObject[] stars;

	public int LevelStarID = 1;

	void OnEnable () 
	{
        StartCoroutine(StarsAnimation());
	}

    void OnDisable()
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }
    }

    IEnumerator StarsAnimation()
    {
        yield return new WaitForSeconds(0.5f);

        // LevelStarID is one-based, so level 1 reads StarEarned[0]. A count of 3 shows stars at
        // 0.5, 0.9 and 1.3 seconds.
        for (int i = 0; i < DataCentre.StarEarned[LevelStarID-1]; i++)
        {
            stars[i].SetActive(true);
            yield return new WaitForSeconds(0.4f);
        }
    }

}
