/*
 * Runs a level built on BTLevel. On enable it spawns the red ball at StartingPoint, resets the
 * level counters in DataCentre and announces LevelStart. While the level runs it counts down hurt
 * lives to trigger LevelFailed and swaps the ball prefab in place on SwitchBall. On LevelComplete
 * it awards three stars and coins. Every handler is registered before InitializeLevel triggers
 * LevelStart.
 */
using UnityEngine;

public class BTFinalLevel : BTLevel
{

	protected override void OnEnable ()
	{
		// Reset to Normal on every enable; the camera-target trigger can later change it to Boss.
		DataCentre.LevelType = EnumUtil.LevelType.Normal;
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelStart", OnLevelStart);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelFailed", OnLevelFail);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelComplete", OnLevelComplete);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelCheckPointCrossed", OnCheckPointCrossed);

		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Player, "CollectedStar", OnCollectedStar);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Player, "PlayerHurt", OnPlayerHurt);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Controls, "SwitchBall", OnSwitchBall);
		InitializeLevel ();
	}

	protected override void OnDisable ()
	{
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelStart", OnLevelStart);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelFailed", OnLevelFail);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelComplete", OnLevelComplete);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelCheckPointCrossed", OnCheckPointCrossed);

		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Player, "CollectedStar", OnCollectedStar);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Player, "PlayerHurt", OnPlayerHurt);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Controls, "SwitchBall", OnSwitchBall);
	}

	private void InitializeLevel ()
	{
		// Spawned before LevelStart is triggered, so listeners that search for the ball by tag on
		// LevelStart, as the limited parallax layer does, can find it.
		currentBall = Instantiate (Resources.Load ("Balls/RedBall"), StartingPoint.position, Quaternion.identity) as GameObject;
		DataCentre.clearedCheckPoints = 0;
		DataCentre.clearLevelStarEarned = 0;
		DataCentre.LevelCompleteCoins = 0;
		// Three hurts end the level; see OnPlayerHurt.
		DataCentre.BallHurtLives = 3;
		Singleton<GameManager>.Instance.EventsController.Trigger (EnumUtil.EventTye.Level, "LevelStart");
	}

	protected override void OnLevelRevive ()
	{
	}

	private void OnCollectedStar ()
	{
	}

	protected override void OnLevelStart ()
	{
		base.OnLevelStart ();
	}

	protected override void OnLevelComplete ()
	{
		FinalResults ();
	}

	protected override void OnCheckPointCrossed ()
	{
	}

	protected override void OnLevelFail ()
	{
	}

	private void FinalResults ()
	{
		// Stars are set to three here, whatever was collected.
		DataCentre.clearLevelStarEarned = 3;
		// Example: currentLevel 4 gives 3*5 + 5*100 = 515, added to LevelCompleteCoins and to Coins.
		DataCentre.LevelCompleteCoins += DataCentre.clearLevelStarEarned * (DataCentre.currentLevel + 1) + (DataCentre.currentLevel + 1) * 100;
		// Adds the whole LevelCompleteCoins total, which InitializeLevel set to 0.
		DataCentre.Coins += DataCentre.LevelCompleteCoins;
	}

	private void OnSwitchBall ()
	{
		Vector3 currentBallpos = currentBall.transform.position;
		Destroy (currentBall);
		// Entries of DataCentre.Balls serve both as tags and as resource names under Balls/. The
		// new ball keeps the old position but starts with identity rotation.
		string path = "Balls/" + DataCentre.Balls [DataCentre.currentBallID];
		currentBall = Instantiate (Resources.Load (path), currentBallpos, Quaternion.identity) as GameObject;
	}

	private void OnPlayerHurt ()
	{
		DataCentre.BallHurtLives--;
		// Example: lives go 3, 2, 1, 0, and LevelFailed fires on the third hurt only. Later hurts
		// go below zero and never equal 0 again.
		if (DataCentre.BallHurtLives == 0) {
			Singleton<GameManager>.Instance.EventsController.Trigger (EnumUtil.EventTye.Level, "LevelFailed");
		}
	}
}
