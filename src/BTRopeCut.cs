/*
 * Cuts a rope at this link when an object with the configured tag touches it by trigger or
 * collision. It disables this link's hinge and BoxJoint, then asks the parent's
 * BTRopeCutController to release the links from ID onward. A link without a HingeJoint2D ignores
 * contacts.
 */
using UnityEngine;

public class BTRopeCut : MonoBehaviour
{
		public string tag;
		public FixedJoint2D BoxJoint;
		public int ID;

		void OnTriggerEnter2D (Collider2D col)
		{
				if (col.gameObject.CompareTag (tag)) {
						HingeJoint2D joint = GetComponent<HingeJoint2D> ();
						if (joint != null) {
								joint.enabled = false;
								BoxJoint.enabled = false;
								gameObject.transform.parent.gameObject.GetComponent<BTRopeCutController> ().StartDestroy (ID);
						}
				}
		}

		void OnCollisionEnter2D (Collision2D col)
		{
				if (col.collider.gameObject.CompareTag (tag)) {
						HingeJoint2D joint = GetComponent<HingeJoint2D> ();
						if (joint != null) {
								joint.enabled = false;
								BoxJoint.enabled = false;
								gameObject.transform.parent.gameObject.GetComponent<BTRopeCutController> ().StartDestroy (ID);
						}
				}
		}

}
