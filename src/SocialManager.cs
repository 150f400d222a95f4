using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Signs the player in on Start and reports achievements.
/// </summary>
public class SocialManager : Singleton<SocialManager>
{
    void Start()
    {
        Social.localUser.Authenticate(delegate(bool success)
        {
            DataCentre.Login_GameCentre_GooglePlay = success;
        });
    }

    /// <summary>
    /// Reports the achievement at 100 per cent and passes the answer to the callback.
    /// </summary>
    public void CompleteAcheivment(string id, UnityAction<bool> callback)
    {
        Social.ReportProgress(id, 100.0, callback.Invoke);
    }
}
