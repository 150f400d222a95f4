/*
 * Fires a configured event through the GameManager's EventsController when a player-tagged object
 * touches this object by 3D or 2D trigger or collision. Level events gate it: LevelFailed and
 * LevelComplete turn triggering off, LevelRevive turns it back on, and each enable resets it to
 * on.
 */
using UnityEngine;

public class BTEventEmmiter : EventEmmiter
{
	public EnumUtil.EventTye eventType;
	public string eventName;

	private bool DisableTrigger;

	void OnEnable ()
	{
		DisableTrigger = false;
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelFailed", OnLevelFailed);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
		Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelComplete", OnLevelComplete);
	}

	void OnDisable ()
	{
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelFailed", OnLevelFailed);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
		Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelComplete", OnLevelComplete);
	}

	protected override void OnTriggerEnter (Collider collider)
	{
		if (TagExist (collider.tag)) {
			TriggerEvent ();
		}
	}

	protected override void OnTriggerEnter2D (Collider2D collider)
	{
		if (TagExist (collider.tag)) {
			TriggerEvent ();
		}
	}

	protected override void OnCollisionEnter (Collision collision)
	{
		if (TagExist (collision.gameObject.tag)) {
			TriggerEvent ();
		}
	}

	protected override void OnCollisionEnter2D (Collision2D collision)
	{
		if (TagExist (collision.gameObject.tag)) {
			TriggerEvent ();
		}
	}

	/// <summary>
	/// Public so other code can fire the event directly; it still honours DisableTrigger.
	/// </summary>
	public void TriggerEvent ()
	{
		if (!DisableTrigger) {
			Singleton<GameManager>.Instance.EventsController.Trigger (eventType, eventName);
		}
	}

	private bool TagExist (string _Tag)
	{
		// Exact, case-sensitive match against PlayerTags. An empty list matches nothing.
		foreach (string s in PlayerTags) {
			if (_Tag.Equals (s)) {
				return true;
			}
		}
		return false;
	}

	private void OnLevelFailed ()
	{
		// Stays off until a revive or a new enable, so contacts after a failure fire nothing.
		DisableTrigger = true;
	}

	private void OnLevelRevive ()
	{
		DisableTrigger = false;
	}

	private void OnLevelComplete ()
	{
		DisableTrigger = true;
	}
}
