/*
 * CanTrigger gates the forwarded input. It is cleared on level complete, failed, paused and camera
 * cinematic, and restored on enable, on regaining focus, or on resume after a cinematic. While
 * DataCentre.IntroTutorial is set, inputs always pass but pausing is blocked. Menu switches wait
 * in a coroutine so the triggering frame can finish, and ToDeactive objects stay hidden while the
 * HUD is active.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// In-game HUD. It forwards input as Input events and, on Level events, switches to the pause,
/// complete or failed menus.
/// </summary>
public class HudController : IMenuController {

    /// <summary>
    /// Menus handed to SwitchNextMenu after their delays.
    /// </summary>
    public IMenuController levelComplete;
    public IMenuController levelFailed;
    public IMenuController PauseMenu;

    /// <summary>
    /// Refreshed every LateUpdate from DataCentre.BallHurtLives.
    /// </summary>
    public UILabel LifesLeft;

    /// <summary>
    /// Hidden on enable and shown again on disable.
    /// </summary>
    public GameObject[] ToDeactive;
    /// <summary>
    /// Set by CameraCinematic and read only by OnLevelResume to decide whether to restore input.
    /// </summary>
    private bool IsCenematic = false;

    /// <summary>
    /// False blocks input and pause, except that the tutorial lets input through.
    /// </summary>
    bool CanTrigger = true;

    #region MonoBehaviours Events
	// Use this for initialization
	void OnEnable () {


        // Each subscription has a matching UnSubscribe in OnDisable with the same event type and
        // name.
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelComplete", new EventManager.VoidEvents(OnLevelComplete));
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelFailed", new EventManager.VoidEvents(OnLevelFailed));
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelPaused", new EventManager.VoidEvents(OnLevelPaused));
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelResume", new EventManager.VoidEvents(OnLevelResume));
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Scene, "CameraCinematic", new EventManager.VoidEvents(OnCameraCinematic));



        setPreviousMenu(null);

        ActivatorJunk(false);
        // Re-enabling starts with input allowed even if the HUD was closed while blocked.
        CanTrigger = true;
    }

    void OnDisable()
    {
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelComplete", new EventManager.VoidEvents(OnLevelComplete));
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelFailed", new EventManager.VoidEvents(OnLevelFailed));
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelPaused", new EventManager.VoidEvents(OnLevelPaused));
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelResume", new EventManager.VoidEvents(OnLevelResume));
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Scene, "CameraCinematic", new EventManager.VoidEvents(OnCameraCinematic));
        ActivatorJunk(true);

    }

    private void ActivatorJunk(bool val)
    {
        for(int i = 0; i < ToDeactive.Length; i ++)
        {
            ToDeactive[i].SetActive(val);
        }
    }
    #endregion  MonoBehaviours Events

    /// <summary>
    /// Losing focus leaves CanTrigger unchanged; regaining it, for example on returning from the
    /// pause menu, re-enables input.
    /// </summary>
    public override void IsFocus(bool focus)
    {
        if(focus)
        {
            CanTrigger = true;
        }
    }
    #region PublicMethods
    /// <summary>
    /// Each input method raises its Input event when CanTrigger is set or the intro tutorial is
    /// running.
    /// </summary>
    public void LeftPressed()
    {
        if (CanTrigger || DataCentre.IntroTutorial)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Input, "LeftPressed");
        }
    }

    public void RightPressed()
    {
        if (CanTrigger || DataCentre.IntroTutorial)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Input, "RightPressed");
        }
    }
    public void LeftReleased()
    {
        if (CanTrigger || DataCentre.IntroTutorial)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Input, "LeftReleased");
        }
    }

    public void RightReleased()
    {
        if (CanTrigger || DataCentre.IntroTutorial)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Input, "RightReleased");
        }
    }

    public void Jump()
    {
        if (CanTrigger || DataCentre.IntroTutorial)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Input, "Jump");
        }
    }

    /// <summary>
    /// Requires CanTrigger and no tutorial, the opposite of the input rule. This HUD is itself
    /// subscribed to LevelPaused, and the pause menu opens 0.1 seconds later.
    /// </summary>
    public void GamePause()
    {
        if (CanTrigger && !DataCentre.IntroTutorial)
        {
            Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Level, "LevelPaused");
            StartCoroutine(ActivateAfterTime(PauseMenu , 0.1f));
        }
    }

    #endregion PublicMethods

    #region RegisteredMethods

    /// <summary>
    /// Input is blocked at once, and the result menu follows 0.4 seconds later.
    /// </summary>
    void OnLevelComplete()
    {

        CanTrigger = false;
        StartCoroutine(ActivateAfterTime(levelComplete, 0.4f));
    }

    void OnLevelFailed()
    {

        CanTrigger = false;
        StartCoroutine(ActivateAfterTime(levelFailed, 0.4f));
    }

    /// <summary>
    /// Runs on this MonoBehaviour, so deactivating the HUD's GameObject before the delay ends stops
    /// the coroutine and the switch never happens.
    /// </summary>
    IEnumerator ActivateAfterTime(IMenuController nextMenu , float time)
    {
        yield return new  WaitForSeconds(time);
        SwitchNextMenu(nextMenu);

    }

    void LateUpdate()
    {
        LifesLeft.text = DataCentre.BallHurtLives.ToString();
    }

    /// <summary>
    /// During the intro tutorial a pause does not block input.
    /// </summary>
    void OnLevelPaused()
    {
        
        if (!DataCentre.IntroTutorial)
        {
            CanTrigger = false;
        }
    }

    void OnCameraCinematic()
    {
        IsCenematic = true;
        CanTrigger = false;
    }
    /// <summary>
    /// A resume only restores input after a cinematic; a normal pause regains input through
    /// IsFocus.
    /// </summary>
    void OnLevelResume()
    {
        if (IsCenematic)
        {
            IsCenematic = false;
            CanTrigger = true;
        }
    }
    #endregion RegisteredMethods
}
