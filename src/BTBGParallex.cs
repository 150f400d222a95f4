/*
 * Scrolls a row of repeating tiles as the ball moves, and recycles tiles from one end of the row
 * to the other so the row never runs out. FixedUpdate compares the ball's x with its last value
 * and, when the change exceeds OffSet, shifts every tile through Move; UpdateParallex then checks
 * the edge tiles against Limits. indexLeft and indexRight track the outermost tiles across calls,
 * treating AllParallexObjects as a ring ordered left to right. Control press and release events
 * lower and restore OffSet.
 */
using UnityEngine;

public class BTBGParallex : MonoBehaviour
{
		public bool InverseParallex;
		public float Speed;
		public float MoveFactor;
		public float offSetResetTimmer;
		public Vector2 Limits;
		/// <summary>
		/// Smallest x change of TargetPoint in one fixed step that moves the tiles. OffsetTemp
		/// keeps the value seen at enable so it can be restored.
		/// </summary>
		public float OffSet;
		public GameObject[] AllParallexObjects;

		private float Direction;
		/// <summary>
		/// FixedUpdate does nothing until this is assigned.
		/// </summary>
		public GameObject TargetPoint;
		private float TargetLastPositionX;
		private bool MoveRight;
		private int indexLeft;
		private int indexRight;
		private float OffsetTemp;
		private bool SetOffSetZero;

		void OnEnable ()
		{
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Controls, "RightPressed", OnControlPressed);
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Controls, "LeftPressed", OnControlPressed);
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Controls, "RightReleased", OnControlReleased);
				Singleton<GameManager>.Instance.EventsController.Subscribe (EnumUtil.EventTye.Controls, "LeftReleased", OnControlReleased);
				if (InverseParallex) {
						Direction = -1;
				} else {
						Direction = 1;
				}
				// indexLeft starts at 0, so the first element is taken as leftmost and the last as
				// rightmost. With an empty array this is -1, which UpdateParallex never reads.
				indexRight = AllParallexObjects.Length - 1;
				OffsetTemp = OffSet;
		}

		void OnDisable ()
		{
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Controls, "RightPressed", OnControlPressed);
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Controls, "LeftPressed", OnControlPressed);
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Controls, "RightReleased", OnControlReleased);
				Singleton<GameManager>.Instance.EventsController.UnSubscribe (EnumUtil.EventTye.Controls, "LeftReleased", OnControlReleased);
		}

		void FixedUpdate ()
		{
				if (TargetPoint != null) {
						if (TargetLastPositionX + OffSet < TargetPoint.transform.localPosition.x) {
								Move (true);
						}
						// Both checks use the x stored on the previous step. With OffSet 0 any
						// change moves the tiles, and no change moves nothing.
						if (TargetLastPositionX - OffSet > TargetPoint.transform.localPosition.x) {
								Move (false);
						}
						TargetLastPositionX = TargetPoint.transform.localPosition.x;
				}
		}

		/// <summary>
		/// Called with true when the ball moved right. Lerp with factor Speed moves each tile part of
		/// MoveFactor per step.
		/// </summary>
		private void Move (bool targetMovedRight)
		{
				if (targetMovedRight) {
						foreach (GameObject g in AllParallexObjects) {
								g.transform.localPosition = Vector3.Lerp (g.transform.localPosition, new Vector3 (g.transform.localPosition.x + Direction * MoveFactor,
										g.transform.localPosition.y, g.transform.localPosition.z), Speed);
						}
				} else {
						foreach (GameObject g in AllParallexObjects) {
								g.transform.localPosition = Vector3.Lerp (g.transform.localPosition, new Vector3 (g.transform.localPosition.x - Direction * MoveFactor,
										g.transform.localPosition.y, g.transform.localPosition.z), Speed);
						}
				}
				UpdateParallex ();
		}

		private void UpdateParallex ()
		{
				if (AllParallexObjects.Length > 0) {
						if (AllParallexObjects [indexLeft].transform.localPosition.x <= Limits.x) {
								SwipeFirst ();
						}
						if (AllParallexObjects [indexRight].transform.localPosition.x >= Limits.y) {
								SwipeLast ();
						}
				}
		}

		private void SwipeFirst ()
		{
				// Example with three tiles: indexLeft 0 and indexRight 2. Tile 0 goes to tile 2's
				// x plus 12.7, then indexRight becomes 0 and indexLeft becomes 1.
				GameObject tile = AllParallexObjects [indexLeft];
				Vector3 neighbourPosition;
				if (indexLeft != 0) {
						neighbourPosition = AllParallexObjects [indexLeft - 1].transform.localPosition;
				} else {
						neighbourPosition = AllParallexObjects [AllParallexObjects.Length - 1].transform.localPosition;
				} 
				tile.transform.localPosition = new Vector3 (neighbourPosition.x + 12.7f, tile.transform.localPosition.y, tile.transform.localPosition.z);
				indexRight = indexLeft;
				indexLeft++;
				if (indexLeft == AllParallexObjects.Length) {
						indexLeft = 0;
				}
		}

		private void SwipeLast ()
		{
				// Mirror of SwipeFirst. The rightmost tile goes 12.7 left of the next element in
				// the ring (index 0 when it is last) and becomes leftmost. indexRight then steps
				// back, wrapping to the last index.
				GameObject tile = AllParallexObjects [indexRight];
				Vector3 neighbourPosition;
				if (indexRight != AllParallexObjects.Length - 1) {
						neighbourPosition = AllParallexObjects [indexRight + 1].transform.localPosition;
				} else {
						neighbourPosition = AllParallexObjects [0].transform.localPosition;
				}
				tile.transform.localPosition = new Vector3 (neighbourPosition.x - 12.7f, tile.transform.localPosition.y, tile.transform.localPosition.z);
				indexLeft = indexRight;
				indexRight--;
				if (indexRight < 0) {
						indexRight = AllParallexObjects.Length - 1;
				}

		}

		private void OnControlPressed ()
		{
				// If the control is still held after offSetResetTimmer seconds, ResetOffSet drops
				// OffSet to 0, so any ball movement scrolls the tiles.
				Invoke ("ResetOffSet", offSetResetTimmer);
		}

		private void OnControlReleased ()
		{
				// Starts the gradual return of OffSet in Update and cancels any pending reset, so
				// a short press never zeroes OffSet.
				SetOffSetZero = true;
				if (IsInvoking ("ResetOffSet")) {
						CancelInvoke ("ResetOffSet");
				}
		}

		private void ResetOffSet ()
		{
				SetOffSetZero = false;
				OffSet = 0;
		}

		void Update ()
		{
				if (SetOffSetZero) {
						// Moves OffSet back toward OffsetTemp at 0.1 per second; for example,
						// going from 0 back to 0.2 takes two seconds.
						OffSet = Mathf.MoveTowards (OffSet, OffsetTemp, 0.1f * Time.deltaTime);
				}
		}
}
