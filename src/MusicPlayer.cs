/*
 * When enabled, asks SoundManager to play the track named MusicName after a 0.1-second delay.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

    public string MusicName;
    void OnEnable()
    {
        // Invoked by name, so renaming Play breaks the call silently.
        Invoke("Play", 0.1f);
    }

    void Play()
    {
        Singleton<SoundManager>.Instance.PlayThisMusicOnScene(MusicName);
    }
}
