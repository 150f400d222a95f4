/*
 * Sets enabled to State on each listed component when any ball enters this trigger, then destroys
 * its own GameObject so it acts once.
 */
using UnityEngine;

public class BTTurnOnComponentAllBalls : MonoBehaviour
{
	public bool State;
	public MonoBehaviour[] component;

	void OnTriggerEnter2D (Collider2D col)
	{
		if (isValidTag (col.tag)) {
			foreach (MonoBehaviour m in component) {
				m.enabled = State;
			}
			Destroy (gameObject);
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
}
