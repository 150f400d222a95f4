/*
 * Fires the BigBossEntry event on the Bosses channel each time a collider with a ball tag enters
 * this trigger.
 */
using UnityEngine;

public class BTBossEntryTrigger : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col)
    {
        foreach (string ballName in DataCentre.Balls)
        {
            if (col.gameObject.CompareTag(ballName))
                Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Bosses, "BigBossEntry");
        }
    }


}
