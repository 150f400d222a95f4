/*
 * Keeps one instance of a prefab at this transform's position and rotation. It spawns the instance
 * on enable, rebuilds it on every LevelRevive, and destroys it on disable. A null prefab skips
 * spawning, but the revive subscription is still made. OnDisable must undo the subscription that
 * OnEnable makes.
 */
using UnityEngine;

public class ObjectReSpawner : MonoBehaviour
{
    public GameObject ObjectToSpawn;

    private GameObject spawnedObject;


    void OnEnable()
    {
        if (ObjectToSpawn != null)
        {
            spawnedObject = Instantiate(ObjectToSpawn, transform.position, transform.rotation);
        }
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
    }

    void OnDisable()
    {
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
        if (spawnedObject != null)
        {
            Destroy(spawnedObject);
        }
    }

    void OnLevelStart()
    {
        if (ObjectToSpawn != null)
        {
            spawnedObject = Instantiate(ObjectToSpawn, transform.position, transform.rotation);
        }
    }

    void OnLevelRevive()
    {
        if (ObjectToSpawn != null)
        {
            // The old copy is destroyed first, so each revive leaves one fresh copy in its initial
            // state.
            Destroy(spawnedObject);
            spawnedObject = Instantiate(ObjectToSpawn, transform.position, transform.rotation);
        }
    }
}
