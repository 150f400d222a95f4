using UnityEngine;

/// <summary>
/// Adds no behaviour beyond IMenuController.
/// </summary>
public class CrashMenuController : IMenuController {


    #region MonoBehaviour Events
    void Start()
    {
    }

	// Update is called once per frame
	void LateUpdate () {
	
	}
    #endregion MonoBehaviour Events
}
