using UnityEngine;

/// <summary>
/// A rope segment's part that BTRopeCutController drives: StartDestroy removes the segment after
/// DestroyDelay seconds.
/// </summary>
public class Destroy : MonoBehaviour
{
    public float DestroyDelay = 1f;

    public void StartDestroy()
    {
        Destroy(gameObject, DestroyDelay);
    }
}
