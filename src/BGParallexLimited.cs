/*
 * Shifts this object along local x by the ball's x change, kept inside a fixed range, as a bounded
 * parallax layer. On LevelStart it picks the ball and records its x. Each FixedUpdate it moves at
 * most Speed units toward the shifted, clamped x, then stores the ball's new x.
 */
using UnityEngine;

public class BGParallexLimited : MonoBehaviour
{
		public bool InverseParallex;
		public float Speed;
		/// <summary>
		/// Treated as a range: x is the lowest and y the highest local x, used both for the random
		/// start and for the clamp.
		/// </summary>
		public Vector2 LimitPoint;
		public bool IsRandomize;

		private GameObject TargetPoint;
		private float TargetLastPositionX;

		private int Direction;

		void OnEnable ()
		{
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Level, "LevelStart", OnLevelStart);
				if (InverseParallex) {
						Direction = -1;
				} else {
						Direction = 1;
				}
				if (IsRandomize) {
						transform.localPosition = new Vector3 (Random.Range (LimitPoint.x, LimitPoint.y),
							transform.localPosition.y, transform.localPosition.z);
				}
		}

		void OnDisable ()
		{
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Level, "LevelStart", OnLevelStart);
		}

		void OnLevelStart ()
		{
				// Takes the first tag in DataCentre.Balls that has an object in the scene.
				foreach (string s in DataCentre.Balls) {
						TargetPoint = GameObject.FindGameObjectWithTag (s);
						if (TargetPoint != null) {
								break;
						}
				}
				TargetLastPositionX = TargetPoint.transform.localPosition.x;
		}

		public void FixedUpdate ()
		{
				if (TargetPoint != null) {
						if (TargetLastPositionX < TargetPoint.transform.localPosition.x) {
								transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (FormulaX (), 
									transform.localPosition.y, transform.localPosition.z), Speed);
						} else if (TargetLastPositionX > TargetPoint.transform.localPosition.x) {
								transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (FormulaX (), 
									transform.localPosition.y, transform.localPosition.z), Speed);
						}
						TargetLastPositionX = TargetPoint.transform.localPosition.x;
				}
		}

		private float FormulaX ()
		{
				// Example: own x 1, ball moved from 3 to 3.5, Direction -1 gives 0.5 before
				// clamping. This relies on TargetLastPositionX not yet being updated for this
				// step.
				return Mathf.Clamp (transform.localPosition.x + (TargetPoint.transform.localPosition.x - TargetLastPositionX) * Direction, LimitPoint.x, LimitPoint.y);
		}
}
