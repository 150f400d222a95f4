/*
 * Runs one challenge level. On enable it sets the level type, subscribes handlers to game,
 * gameplay and input events, spawns the red ball at the start point, resets the shared DataCentre
 * counters and fires LevelStart. Stars are counted in a private field. Each hurt costs one of
 * three lives, and losing the last one fails the level. Revive respawns the ball at the last
 * cleared checkpoint, and a ball switch swaps the prefab in place. On completion it unlocks the
 * next level and turns the star ratio into a rating from 0 to 3 and a coin reward.
 */
using UnityEngine;

public class BTLevel : Level
{
    /// <summary>
    /// This is the denominator of the ratio in FinalResults. At zero, collecting nothing gives NaN
    /// and rates 0 stars, while any star collected gives infinity and rates 2.
    /// </summary>
    public int TotalStarsToCollect;


    private int starsCollected;

    /// <summary>
    /// Protected so the time-attack subclass can reuse it. Revive and ball switching destroy it and
    /// store a replacement.
    /// </summary>
    protected GameObject currentBall;


    protected override void OnEnable()
    {
        base.OnEnable();
        DataCentre.LevelType = EnumUtil.LevelType.Challenge;
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelStart", OnLevelStart);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelFailed", OnLevelFail);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelComplete", OnLevelComplete);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelCheckPointCrossed", OnCheckPointCrossed);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.GamePlay, "CollectedStar", OnCollectedStar);

        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.GamePlay, "PlayerHurt", OnPlayerHurt);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Input, "SwitchBall", OnSwitchBall);

        // Runs after the subscriptions, so the LevelStart it fires reaches this object's
        // OnLevelStart.
        InitializeLevel();


    }

    /// <summary>
    /// Removes every handler that OnEnable added, so none stay registered after the level object is
    /// disabled.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelStart", OnLevelStart);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelFailed", OnLevelFail);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelComplete", OnLevelComplete);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelCheckPointCrossed", OnCheckPointCrossed);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.GamePlay, "CollectedStar", OnCollectedStar);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.GamePlay, "PlayerHurt", OnPlayerHurt);

        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Input, "SwitchBall", OnSwitchBall);


    }

    void InitializeLevel()
    {
        // Always starts with the red ball prefab, whatever ball is currently selected.
        currentBall = Instantiate(Resources.Load("Balls/RedBall"), StartingPoint.position, Quaternion.identity) as GameObject;
        starsCollected = 0;


        // Resets the per-attempt state that other scripts read from DataCentre. The three lives
        // set here match the value that revive restores.
        DataCentre.clearedCheckPoints = 0;
        DataCentre.clearLevelStarEarned = 0;
        DataCentre.LevelCompleteCoins = 0;
        DataCentre.BallHurtLives = 3;


        Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Game, "LevelStart");

    }

    protected override void OnLevelRevive()
    {
        base.OnLevelRevive();
        DataCentre.BallHurtLives = 3;
        // The old ball goes first, so only one ball exists after revive.
        Destroy(currentBall);
        // Checkpoints are counted from one. With 2 cleared, the ball returns to CheckPoints[1].
        // With none cleared, it returns to the start point.
        if (DataCentre.clearedCheckPoints > 0)
        {
            currentBall = Instantiate(Resources.Load("Balls/RedBall"), CheckPoints[DataCentre.clearedCheckPoints - 1].position, Quaternion.identity) as GameObject;
        }
        else
        {
            currentBall = Instantiate(Resources.Load("Balls/RedBall"), StartingPoint.position, Quaternion.identity) as GameObject;
        }

    }
    void OnCollectedStar()
    {
        // This count is read only by FinalResults.
        starsCollected += 1;
        Singleton<SoundManager>.Instance.PlaySound("CollectStar");
    }

    protected override void OnLevelStart()
    {
        base.OnLevelStart();
        // Clears the lost counter at the start of every attempt, including the one InitializeLevel
        // fires.
        DataCentre.LevelLostCounter = 0;
    }

    protected override void OnLevelComplete()
    {
        base.OnLevelComplete();

        // The unlock value is compared with the one-based level number. For example, at level
        // index 4 a stored 5 means this is the furthest unlocked level, so it rises to 6.
        // Replaying an earlier level leaves it unchanged.
        if (DataCentre.UnlockLevels[DataCentre.currentEpisode - 1] == DataCentre.currentLevel + 1)
        {
            DataCentre.UnlockLevels[DataCentre.currentEpisode - 1] += 1;
        }


        FinalResults();
    }


    protected override void OnCheckPointCrossed()
    {
        base.OnCheckPointCrossed();
        Singleton<SoundManager>.Instance.PlaySound("CheckPoint");
    }



    protected override void OnLevelFail()
    {
        base.OnLevelFail();
    }


    void FinalResults()
    {

        // For example, 3 of 4 stars gives 75 and rates 2, and 1 of 4 gives 25 and rates 1. Only
        // collecting all stars reaches exactly 100 and rates 3.
        float value = ((float)starsCollected / TotalStarsToCollect);
        value *= 100;
        if (value == 100)
        {
            DataCentre.clearLevelStarEarned = 3;
        }
        else if (value >= 50)
        {
            DataCentre.clearLevelStarEarned = 2;
        }
        else if (value >= 25)
        {
            DataCentre.clearLevelStarEarned = 1;
        }
        else
        {
            DataCentre.clearLevelStarEarned = 0;
        }

        // Reward is stars times level number plus 100 per level number, e.g. level index 4 with 2
        // stars gives 2*5 + 5*100 = 510.
        DataCentre.LevelCompleteCoins += (DataCentre.clearLevelStarEarned * (DataCentre.currentLevel + 1)) + ((DataCentre.currentLevel + 1) * 100);
        DataCentre.Coins += DataCentre.LevelCompleteCoins;
    }


    void OnSwitchBall()
    {
        // Only the position carries over. The new instance starts with an identity rotation and
        // the prefab's own state.
        Vector3 currentBallpos = currentBall.transform.position;
        Destroy(currentBall);
        // The prefab path is built from the selected ball's name, so each name in DataCentre.Balls
        // needs a matching prefab under Balls.
        string path = "Balls/" + DataCentre.Balls[DataCentre.currentBallID];
        currentBall = Instantiate(Resources.Load(path), currentBallpos, Quaternion.identity) as GameObject;
    }

    void OnPlayerHurt()
    {
        // LevelFailed fires only when the count lands exactly on zero.
        DataCentre.BallHurtLives--;
        if (DataCentre.BallHurtLives == 0)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Game, "LevelFailed");
        }
    }
}
