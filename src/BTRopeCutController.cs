/*
 * Frees the rope links from a cut index onward.
 */
using UnityEngine;

public class BTRopeCutController : MonoBehaviour
{
		public Destroy[] dest;

		public void StartDestroy (int val)
		{
				// Example: val 2 with five entries handles indices 2 to 4; earlier entries and
				// null entries are untouched.
				for (int i = val; i < dest.Length; i++) {
						if (dest [i] != null) {
								dest [i].gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
								dest [i].gameObject.GetComponent<Collider2D> ().enabled = false;
								dest [i].gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;
								dest [i].StartDestroy ();
						}
				}
		}
}
