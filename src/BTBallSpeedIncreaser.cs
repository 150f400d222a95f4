using UnityEngine;

/// <summary>
/// Data holder: a ball in this zone reads IncreaseSpeed as its speed factor or jump bonus.
/// </summary>
public class BTBallSpeedIncreaser : MonoBehaviour
{
		public float IncreaseSpeed;
}
