/*
 * Sets the isKinematic value of a group of 2D rigidbodies to State the first time a ball enters
 * this trigger, and holds them kinematic while the level is paused.
 */
using UnityEngine;

public class BTTurnOffKinemetics : MonoBehaviour
{
		private bool StateChanged;
		public bool State;
		public string[] tags;
		public Rigidbody2D[] toKenemtics;

		void OnEnable ()
		{
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
		}

		void OnDisable ()
		{
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
		}

		void OnTriggerEnter2D (Collider2D col)
		{
				// Ball tags come from DataCentre.Balls. StateChanged makes the switch happen once
				// per component life.
				if (isValidTag (col.tag) && !StateChanged) {
						StateChanged = true;
						foreach (Rigidbody2D r in toKenemtics) {
								r.isKinematic = State;
						}
				}
		}

		private bool isValidTag (string tag)
		{
				foreach (string s in DataCentre.Balls) {
					if (s.Equals (tag)) {
						return true;
					}
				}
				return false;
		}

		private void OnLevelPaused ()
		{
				// Before the first trigger, pause and resume leave the bodies alone. After it,
				// pause forces them kinematic and resume restores State.
				if (StateChanged) {
						foreach (Rigidbody2D r in toKenemtics) {
								r.isKinematic = true;
						}
				}
		}

		private void OnLevelResume ()
		{
				if (StateChanged) {
						foreach (Rigidbody2D r in toKenemtics) {
								r.isKinematic = State;
						}
				}
		}
}
