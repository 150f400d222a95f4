/*
 * When any ball enters this trigger, the camera switches to following target and the level is
 * marked as a boss level.
 */
using UnityEngine;

public class BTChangeCameraTarget : MonoBehaviour {

	public CameraManager cam;
	public GameObject target;

	void OnTriggerEnter2D(Collider2D col){
		foreach (string s in DataCentre.Balls) {
			if (col.gameObject.CompareTag (s)) {
				cam.SetTarget (target);
				DataCentre.LevelType = EnumUtil.LevelType.Boss;
			}
		}
	}
}
