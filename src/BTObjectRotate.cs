using UnityEngine;

/// <summary>
/// Turns the object by Rotation, in degrees, each physics step while enabled.
/// </summary>
public class BTObjectRotate : MonoBehaviour
{
    public Vector3 Rotation;

    void FixedUpdate()
    {
        transform.Rotate(Rotation);
    }
}
