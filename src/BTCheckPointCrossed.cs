/*
 * Raises a checkpoint flag with a two-step DragonBones animation when the level reports that a
 * checkpoint was crossed.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

public class BTCheckPointCrossed : MonoBehaviour
{

	public int checkPointID;
	public UnityArmatureComponent animationComponent;

	private bool isPlayed;

	void OnEnable ()
	{
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelCheckPointCrossed", OnLevelCheckPointCrossed);
	}

	void OnDisable ()
	{
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelCheckPointCrossed", OnLevelCheckPointCrossed);
	}

	private void OnLevelCheckPointCrossed ()
	{
		// Only the checkpoint whose ID equals the cleared count reacts, and isPlayed limits it to
		// one play per component.
		if (checkPointID == DataCentre.clearedCheckPoints) {
			if (!isPlayed) {
				StartCoroutine (FlagUpAnimation ());
				isPlayed = true;
			}
		}
	}

	IEnumerator FlagUpAnimation ()
	{
		// Plays animation "2", waits its duration less 0.05 s, then starts "3".
		yield return new WaitForSeconds (animationComponent.animation.Play ("2")._duration - 0.05f);
		animationComponent.animation.Play ("3");
	}
}
