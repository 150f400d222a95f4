/*
 * Carries its parent along x once something collides with it, spinning the listed wheels while
 * moving. It stops when its own x reaches endingPoint in the direction given by the sign of
 * XForce. Pause stops motion and wheels but keeps startMoving, so resume continues; revive clears
 * both flags, so a new collision is needed.
 */
using UnityEngine;

public class BtRailMover : MonoBehaviour
{
		private bool startMoving;
		public float XForce = 1;
		public Transform endingPoint;
		public BTObjectRotate[] rotateOnMove;

		private bool Stoped;

		void OnEnable ()
		{
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
		}

		void OnDisable ()
		{
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
		}

		void OnCollisionEnter2D (Collision2D col)
		{
				// Any collider starts it; there is no tag check.
				if (!Stoped) {
						startMoving = true;
						RotateWheels (true);
				}
		}

		void FixedUpdate ()
		{
				if (!Stoped) {
						if (XForce > 0) {
								// The end check comes before the move, so the parent can pass
								// endingPoint by at most one step.
								if (transform.position.x >= endingPoint.position.x) {
										Stoped = true;
										startMoving = false;
										RotateWheels (false);
								}
								// Moves 0.05 × XForce along the parent's local right each fixed
								// step: XForce 1 at a 0.02 s step gives 2.5 units per second, and
								// XForce 0 never moves.
								if (startMoving)
										transform.parent.transform.Translate (Vector3.right * 0.05f * XForce);
						} else if (XForce < 0) {
								if (transform.position.x <= endingPoint.position.x) {
										Stoped = true;
										startMoving = false;
										RotateWheels (false);
								}
								if (startMoving)
										transform.parent.transform.Translate (Vector3.right * 0.05f * XForce);
						}
				}
		}

		private void OnLevelRevive ()
		{
				// Position is not reset; the object waits where it is for a new collision.
				Stoped = false;
				startMoving = false;
				RotateWheels (false);
		}

		private void RotateWheels (bool value)
		{
				foreach (BTObjectRotate b in rotateOnMove) {
						b.enabled = value;
				}
		}

		private void OnLevelPaused ()
		{
				if (startMoving) {
						Stoped = true;
						RotateWheels (false);
				}
		}

		private void OnLevelResume ()
		{
				if (startMoving) {
						Stoped = false;
						RotateWheels (true);
				}
		}
}
