/*
 * Each frame shows the life count from DataCentre.Lifes, or blanks the number and shows
 * InfiniteLives while lives are unlimited.
 */
using UnityEngine;

public class BTLivesMeta : MonoBehaviour
{
    UILabel label;



	public GameObject InfiniteLives;

	void OnEnable () 
    {
        label = GetComponent<UILabel>();
	}


	void Update()
	{
		if(DataCentre.LiveForever == true)
		{
			label.text = "";
            InfiniteLives.SetActive(true);
		}
		else
		{
            InfiniteLives.SetActive(false);
			label.text = DataCentre.Lifes.ToString();
		}
	}
}
