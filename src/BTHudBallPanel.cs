/*
 * Controls one HUD ball button. FixedUpdate eases its scale toward 0.5 when selected or 0.4
 * otherwise, and slides it to its stored slot. While the ball id from the DummyIntValue on the
 * same object is listed in DataCentre.RequiredBalls and the button is not selected, its colour
 * pulses between white and red. BTHudBallSelection moves panels by exchanging slots through
 * SwapPosition. Switching to a required ball, completing the level or failing it replaces the
 * required list with a one-entry list holding -1.
 */
using UnityEngine;

public class BTHudBallPanel : MonoBehaviour
{
	public bool Selected = false;

    /// <summary>
    /// This is the slot the panel slides toward. It is captured from localPosition on enable, so
    /// wherever the panel sits at that moment becomes its home.
    /// </summary>
    public Vector3 currentPosition;

    UIButton button;

    void OnEnable()
    {
        button = GetComponent<UIButton>();
        currentPosition = transform.localPosition;

        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.BallEventTrigger, "SwitchBall", OnSwitchBall);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelComplete", OnLevelComplete);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelFailed", OnLevelFailed);       
    }

    void OnDisable()
    {
        // Clearing Selected means a re-enabled panel starts at the smaller size until
        // BTHudBallSelection selects it again.
        Selected = false;
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.BallEventTrigger, "SwitchBall", OnSwitchBall);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelComplete", OnLevelComplete);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.LevelEventTriggers, "LevelFailed", OnLevelFailed);
    }


    void FixedUpdate()
    {
        if (Selected == true)
        {
            // The step of 3 exceeds the roughly 0.17 distance between the 0.4 and 0.5 scale
            // vectors, so the scale reaches its target in one step.
            transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(0.5f, 0.5f, 0.5f), 3);
        }
        else
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(0.4f, 0.4f, 0.4f), 3);
        }


        // The panel moves at most 10 units per fixed step, so a slot 100 units away is reached in
        // 10 steps.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, currentPosition, 10);
        PlayerNeedToBeSelected();
    }

    /// <summary>
    /// Swaps slots with the given panel and takes over the selected state.
    /// </summary>
    public void SwapPosition(BTHudBallPanel swapPanel)
    {
        Vector3 panelPosition;

        // Only the slot targets are exchanged. FixedUpdate then slides both panels to their new
        // slots.
        panelPosition = currentPosition;
        currentPosition = swapPanel.currentPosition;

        swapPanel.currentPosition = panelPosition;
        Selected = true;
        swapPanel.Selected = false;
    }

    public void PlayerNeedToBeSelected()
    {
        if (IsInRequiredList() == true)
        {
            if (Selected == false)
            {
                // PingPong over Time.time with a length of 1 rises from 0 to 1 and back every two
                // seconds, so the tint cycles white, red, white.
                button.defaultColor = Color.Lerp(Color.white, Color.red, Mathf.PingPong(Time.time, 1));
            }
            else
            {
                button.defaultColor = Color.white;
            }
        }
        else
        {
            button.defaultColor = Color.white;
        }
    }


    private void OnSwitchBall()
    {
        // BTHudBallSelection raises SwitchBall after SwapPosition has set Selected, so this check
        // sees the newly chosen panel.
        if (IsInRequiredList() == true && Selected == true)
        {
            // The list is replaced by a one-entry array holding -1 rather than an empty one.
            // IsInRequiredList then matches only a panel whose value is -1.
            DataCentre.RequiredBalls = new int[1];
            DataCentre.RequiredBalls[0] = -1;
        }
    }

    bool IsInRequiredList()
    {
        for (int i = 0; i < DataCentre.RequiredBalls.Length; i++)
        {
            // GetComponent is called on every comparison. The panel's ball id is the DummyIntValue
            // on the same object.
            if (GetComponent<DummyIntValue>().value == DataCentre.RequiredBalls[i])
            {
                return true;
            }
        }

        return false;
    }

    void OnLevelComplete()
    {
        DataCentre.RequiredBalls = new int[1];
        DataCentre.RequiredBalls[0] = -1;
    }

    void OnLevelFailed()
    {
        DataCentre.RequiredBalls = new int[1];
        DataCentre.RequiredBalls[0] = -1;
    }
}
