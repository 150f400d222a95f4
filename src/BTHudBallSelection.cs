/*
 * Owns the HUD row of ball panels. On enable it activates the five panels listed in
 * DataCentre.SelectedBall, marks TotalBalls[0] as selected and sets the input lock from the
 * tutorial flag. SelectNewBall switches to an unlocked ball: it swaps panel slots, updates
 * DataCentre.currentBallID and raises SwitchBall, then blocks further switches for half a second.
 * LevelStart and LevelRevive set the lock from IntroTutorial, while LevelFailed and LevelComplete
 * lock it and cancel the pending unlock. Disabling puts the first panel back in the selected slot
 * and resets currentBallID to 0.
 */
using UnityEngine;


public class BTHudBallSelection : MonoBehaviour
{
    public BTHudBallPanel[] TotalBalls;
    /// <summary>
    /// Holds the panel in the selected slot, which SelectNewBall exchanges with the newly chosen
    /// one.
    /// </summary>
    BTHudBallPanel currentSelected;

    /// <summary>
    /// When true, normal switching is blocked. During the intro tutorial, the else branch of
    /// SelectNewBall still allows balls 0 and 1.
    /// </summary>
    bool lockButton = false;

    void OnEnable()
    {
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelRevive", OnLevelRevive);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelStart", OnLevelStart);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelFailed", OnLevelFailed);
		GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelComplete", OnLevelComplete);
        Init();
    }

    void OnDisable()
    {
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelRevive", OnLevelRevive);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelStart", OnLevelStart);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelFailed", OnLevelFailed);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelComplete", OnLevelComplete);        
        ResetToFirstBall();
    }


    void Init()
    {
        // This needs SelectedBall to have at least five entries, each a valid index into
        // TotalBalls.
        for (int i = 0; i < 5; i++)
        {
            TotalBalls[DataCentre.SelectedBall[i]].gameObject.SetActive(true);
        }

        currentSelected = TotalBalls[0];
        currentSelected.Selected = true;

        // With the tutorial on, the lock starts set, so only the tutorial branch of SelectNewBall
        // can switch balls.
        lockButton = DataCentre.IntroTutorial;
    }

    void ResetToFirstBall()
    {
        // This exchanges the live localPositions of the first panel and the selected panel,
        // putting TotalBalls[0] in the selected slot. BTHudBallPanel reads localPosition as its
        // slot when it is next enabled.
        Vector3 tempPosition = TotalBalls[0].transform.localPosition;

        TotalBalls[0].transform.localPosition = currentSelected.transform.localPosition;
        currentSelected.transform.localPosition = tempPosition;

        currentSelected = TotalBalls[0];
        DataCentre.currentBallID = 0;
    }

	public void SelectNewBall(int ballID)
	{
        // Locked balls are ignored whatever the lock state.
        if (DataCentre.unlockBall[ballID] == true)
        {    
            if (lockButton == false)
            {
                lockButton = true;
                // UnlockPanel is invoked by name half a second later to clear the lock, so taps
                // closer together than 0.5 seconds are dropped.
                Invoke("UnlockPanel", 0.5f);

                // Tapping the ball that is already current still starts the half-second lock but
                // changes nothing else.
                if (DataCentre.currentBallID != ballID)
                {
                    DataCentre.currentBallID = ballID;
                    // ballID is mapped through DataCentre.SelectedBall to a panel index. If
                    // SelectedBall[2] is 7, TotalBalls[7] takes currentSelected's slot and
                    // currentSelected takes panel 7's slot.
                    TotalBalls[DataCentre.SelectedBall[ballID]].SwapPosition(currentSelected);
                    currentSelected = TotalBalls[DataCentre.SelectedBall[ballID]];

                    GameManager.Instance.EventsController.Trigger(EnumUtil.EventTye.BallEventTrigger, "SwitchBall");
                }
            }
            else if(DataCentre.IntroTutorial == true)
            {
                // This branch is reached only while locked. In the tutorial it allows balls 0 and
                // 1 and sets no timed lock.
                if (ballID == 1 || ballID == 0)
                {
                    if (DataCentre.currentBallID != ballID)
                    {
                        DataCentre.currentBallID = ballID;
                        TotalBalls[DataCentre.SelectedBall[ballID]].SwapPosition(currentSelected);
                        currentSelected = TotalBalls[DataCentre.SelectedBall[ballID]];

                        GameManager.Instance.EventsController.Trigger(EnumUtil.EventTye.BallEventTrigger, "SwitchBall");
                    }
                }
            }
        }
	}

	void UnlockPanel()
	{
		lockButton = false;
	}

    void OnLevelRevive()
    {
        lockButton = DataCentre.IntroTutorial;
    }

    void OnLevelFailed()
    {
        // Cancelling the pending unlock keeps the lock on after the level ends. Otherwise an
        // unlock scheduled by a switch just before the end would clear it.
        CancelInvoke("UnlockPanel");
        lockButton = true;
    }

    void OnLevelComplete()
    {
        CancelInvoke("UnlockPanel");
        lockButton = true;
    }

    void OnLevelStart()
    {
        lockButton = DataCentre.IntroTutorial;
    }
}
