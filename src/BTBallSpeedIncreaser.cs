using UnityEngine;

/// <summary>
/// Data holder only; the shown code never reads IncreaseSpeed.
/// </summary>
public class BTBallSpeedIncreaser : MonoBehaviour
{
		public float IncreaseSpeed;
}
