/*
 * Breaks a stone while a tagged object stays in this trigger and the special-power flag is set.
 * The intact object is destroyed, this object's BoxCollider2D is removed, a sound plays and the
 * blast object is shown.
 */
using UnityEngine;

public class StoneBreakController : MonoBehaviour
{
		public string[] tags;
		public GameObject CompleteOne;
		public GameObject Blastone;

		void OnTriggerStay2D (Collider2D col)
		{
				if (isValidTag (col.gameObject.tag) && DataCentre.SpecailPowerPressed) {
						Destroy (CompleteOne);
						Destroy (GetComponent<BoxCollider2D> ());
						Singleton<SoundManager>.Instance.PlaySound("StoneBreak",0);
						Blastone.SetActive (true);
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
