/*
 * Time-attack level that replaces BTLevel's enable and disable completely, without calling the
 * base versions. It sets the TimeAttack type and subscribes its own handlers. Star collection,
 * revive, checkpoints and failure do nothing here. Completion always rates three stars, with no
 * coin reward and no unlock. Ball spawning, ball switching and the three-life hurt count work as
 * in BTLevel.
 */
using System;
using UnityEngine;

public class BTTimeAttackLevel : BTLevel
{

    /// <summary>
    /// Skips base.OnEnable, so neither BTLevel's subscriptions nor Level's enable logic run. The
    /// delegates below bind to this class's own methods, because BTLevel's methods with the same
    /// names are private.
    /// </summary>
    protected override void OnEnable()
    {
        DataCentre.LevelType = EnumUtil.LevelType.TimeAttack;
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelStart", OnLevelStart);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelFailed", OnLevelFail);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelComplete", OnLevelComplete);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelCheckPointCrossed", OnCheckPointCrossed);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.GamePlay, "CollectedStar", OnCollectedStar);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.GamePlay, "PlayerHurt", OnPlayerHurt);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Input, "SwitchBall", OnSwitchBall);

        // Runs after the subscriptions, so the LevelStart it fires reaches OnLevelStart here.
        InitializeLevel();


    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added. The base OnDisable is skipped, matching the
    /// skipped base OnEnable.
    /// </summary>
    protected override void OnDisable()
    {
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelStart", OnLevelStart);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelFailed", OnLevelFail);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelComplete", OnLevelComplete);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelCheckPointCrossed", OnCheckPointCrossed);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.GamePlay, "CollectedStar", OnCollectedStar);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.GamePlay, "PlayerHurt", OnPlayerHurt);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Input, "SwitchBall", OnSwitchBall);


    }




    /// <summary>
    /// Matches BTLevel's setup, except there is no star count to reset.
    /// </summary>
    void InitializeLevel()
    {
        currentBall = Instantiate(Resources.Load("Balls/RedBall"), StartingPoint.position, Quaternion.identity) as GameObject;



        DataCentre.clearedCheckPoints = 0;
        DataCentre.clearLevelStarEarned = 0;
        DataCentre.LevelCompleteCoins = 0;
        DataCentre.BallHurtLives = 3;


        Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Game, "LevelStart");

    }

    /// <summary>
    /// Empty, so a revive here neither restores lives nor respawns the ball.
    /// </summary>
    protected override void OnLevelRevive()
    {

    }
    /// <summary>
    /// Stars are not counted in this mode, and no collect sound plays.
    /// </summary>
    void OnCollectedStar()
    {
    }

    protected override void OnLevelStart()
    {

        // Goes through BTLevel.OnLevelStart, so LevelLostCounter is still reset.
        base.OnLevelStart();
    }

    /// <summary>
    /// Skips the base handlers, so no level is unlocked and no coins are added.
    /// </summary>
    protected override void OnLevelComplete()
    {

        FinalResults();
    }


    protected override void OnCheckPointCrossed()
    {

    }



    /// <summary>
    /// Empty, so a failure only affects other subscribers, such as the level controller.
    /// </summary>
    protected override void OnLevelFail()
    {


    }


    void FinalResults()
    {
        // Every completion rates three stars, whatever was collected.
        DataCentre.clearLevelStarEarned = 3;

    }


    void OnSwitchBall()
    {
        // Keeps only the position, as in BTLevel.
        Vector3 currentBallpos = currentBall.transform.position;
        Destroy(currentBall);
        string path = "Balls/" + DataCentre.Balls[DataCentre.currentBallID];
        currentBall = Instantiate(Resources.Load(path), currentBallpos, Quaternion.identity) as GameObject;
    }

    void OnPlayerHurt()
    {
        DataCentre.BallHurtLives--;
        // The level fails only when the count lands exactly on zero.
        if (DataCentre.BallHurtLives == 0)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Game, "LevelFailed");
        }
    }
}
