/*
 * A trigger that starts the boss loop when a ball-tagged collider enters, then disables its own
 * BoxCollider2D so it fires once.
 */
using UnityEngine;
public class StartDonutKingFight : MonoBehaviour {
  public BTDonutKing king;
  private void OnTriggerEnter2D(Collider2D col) {
    foreach(string ballString in DataCentre.Balls) {
      if(col.gameObject.CompareTag(ballString)) {
        king.StartBossSequences();
        GetComponent<BoxCollider2D>().enabled = false;
      }
    }
  }
}
