/*
 * Passes a trigger hit from any ball-tagged collider to the boss, raising BigBossHurt and calling
 * DonutKingHurt once, at the first matching tag.
 */
using UnityEngine;
public class BTDonutKingHitPoint : MonoBehaviour {
  public BTDonutKing king;
  private void OnTriggerEnter2D(Collider2D col) {
    foreach(string ballStr in DataCentre.Balls) {
      if(col.gameObject.CompareTag(ballStr)) {
        Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "BigBossHurt");
        king.DonutKingHurt();
        break;
      }
    }
   
  }
}
