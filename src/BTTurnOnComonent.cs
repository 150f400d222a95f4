/*
 * Sets enabled to State on each listed component whenever a collider whose tag is in tags enters
 * this trigger. It can fire on every entry.
 */
using UnityEngine;

public class BTTurnOnComonent : MonoBehaviour
{
		public bool State;
		public string[] tags;
		public MonoBehaviour[] component;

		void OnTriggerEnter2D (Collider2D col)
		{
				if (isValidTag (col.tag)) {
						foreach (MonoBehaviour m in component) {
								m.enabled = State;
						}
				}
		}

		private bool isValidTag (string tag)
		{
				foreach (string s in tags) {
						if (s.Equals (tag)) {
								return true;
						}
				}
				return false;
		}
}
