/*
 * Records checkpoint progress when a ball enters the trigger, recognising balls by tags equal to a
 * DataCentre.Balls entry. Progress only moves forward. The 2D handler also raises the Level
 * "LevelCheckPointCrossed" event; the 3D handler only records progress.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

    public int checkPointID;

	// Use this for initialization
	void OnEnable () {

	}

    private void OnDisable()
    {
      
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (IfExist(col.gameObject.tag))
        {
            // For example, with 3 cleared, checkpoint 2 changes nothing while checkpoint 5 sets 5
            // and raises the event.
            if (DataCentre.clearedCheckPoints < checkPointID)
            {
                DataCentre.clearedCheckPoints = checkPointID;

                Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Level, "LevelCheckPointCrossed");
                }
        }
    }

    /// <summary>
    /// For 3D
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {

        if (IfExist(col.gameObject.tag))
        {
            if (DataCentre.clearedCheckPoints < checkPointID)
            {
                DataCentre.clearedCheckPoints = checkPointID;

            }
        }
    }
    /// <summary>
    /// Ball GameObjects are tagged with their names from DataCentre.Balls.
    /// </summary>
    private bool IfExist(string tag)
    {
        for (int i = 0; i < DataCentre.Balls.Length; i++)
        {
            if (DataCentre.Balls[i].Equals(tag))
                return true;
        }
        return false;
    }

}
