/*
 * Decides which level object is shown and reports level progress to analytics. On enable it hides
 * every entry in Levels and activates only the one at DataCentre.currentLevel. Each game event
 * goes to the base handler and then to a GameAnalytics progression event named by episode and
 * level index. Completion raises the consecutive-complete streak and, after a delay, stores the
 * level's best star rating. Failure resets the streak.
 */
using System;
using UnityEngine;

public class BTLevelController : LevelController
{
    /// <summary>
    /// This is the global number of this controller's first level. UpdateStars adds the local level
    /// index to it.
    /// </summary>
    public int StartingLevelID = 1;
    public int EndingLevelID = 20;



    protected override void OnEnable()
    {
        base.OnEnable();
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelStart", OnLevelStart);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelFailed", OnLevelFail);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelComplete", OnLevelComplete);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelCheckPointCrossed", OnCheckPointCrossed);


        // Runs after the subscriptions, so the level object it activates can raise LevelStart with
        // this controller already listening.
        InitializeLevel();

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelStart", OnLevelStart);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelFailed", OnLevelFail);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelComplete", OnLevelComplete);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelCheckPointCrossed", OnCheckPointCrossed);
    }


    protected override void InitializeLevel()
    {
        // Hiding every level and then showing one leaves exactly one level active. currentLevel
        // must be a valid index into Levels.
        DisableAllBTLevels();

        Levels[DataCentre.currentLevel].gameObject.SetActive(true);
    }

    void DisableAllBTLevels()
    {

        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].gameObject.SetActive(false);
        }
    }


    protected override void OnLevelStart()
    {
        base.OnLevelStart();
        // Episode names are looked up with currentEpisode minus one, because episodes are numbered
        // from one.
        Singleton<GAManager>.Instance.ProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, DataCentre.EpisodeNames[DataCentre.currentEpisode - 1], DataCentre.currentLevel.ToString());

    }

    protected override void OnLevelComplete()
    {

        base.OnLevelComplete();


        // Called by name after 0.3 seconds, so the LevelComplete dispatch has finished and the
        // level's own handler has set clearLevelStarEarned. Renaming UpdateStars would stop this
        // call.
        Invoke("UpdateStars", 0.3f);
        DataCentre.ConsecutiveCompleteCount++;
        // The level's coin reward is sent as the event value.
        Singleton<GAManager>.Instance.ProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, DataCentre.EpisodeNames[DataCentre.currentEpisode - 1], DataCentre.currentLevel.ToString(), DataCentre.LevelCompleteCoins);

    }
    protected override void OnLevelFail()
    {
        base.OnLevelFail();

        DataCentre.ConsecutiveCompleteCount = 0;
        Singleton<GAManager>.Instance.ProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, DataCentre.EpisodeNames[DataCentre.currentEpisode - 1], DataCentre.currentLevel.ToString());
    }


    protected override void OnLevelRevive()
    {
        base.OnLevelRevive();

        // A revive is reported with the Undefined status.
        Singleton<GAManager>.Instance.ProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Undefined, DataCentre.EpisodeNames[DataCentre.currentEpisode - 1], DataCentre.currentLevel.ToString());
    }


    protected override void OnCheckPointCrossed()
    {
        base.OnCheckPointCrossed();
    }

    void UpdateStars()
    {
        // For example, with StartingLevelID 21 and currentLevel 4, the stored index is 24.
        int totalLevelIndex = StartingLevelID + DataCentre.currentLevel - 1;

        // Keeps the best rating, so replaying with fewer stars never lowers it.
        if (DataCentre.StarEarned[totalLevelIndex] < DataCentre.clearLevelStarEarned)
            DataCentre.StarEarned[totalLevelIndex] = DataCentre.clearLevelStarEarned;

    }


}
