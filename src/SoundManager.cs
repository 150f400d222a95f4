using UnityEngine;

/// <summary>
/// Plays the clip of a name from Clips. Sounds play through Sources, the int picking the source,
/// only while SoundOn; music loops on MusicSource only while MusicOn, and is not restarted when
/// that clip already plays.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioClip[] Clips;
    public AudioSource[] Sources;
    public AudioSource MusicSource;

    public void PlaySound(string name)
    {
        PlaySound(name, 0);
    }

    public void PlaySound(string name, int source)
    {
        AudioClip clip = FindClip(name);
        if (DataCentre.SoundOn && clip != null)
        {
            Sources[source].PlayOneShot(clip);
        }
    }

    public void PlaySound(string name, int source, Vector3 position)
    {
        Sources[source].transform.position = position;
        PlaySound(name, source);
    }

    public void PlayThisMusicOnScene(string name)
    {
        AudioClip clip = FindClip(name);
        if (DataCentre.MusicOn && clip != null && !(MusicSource.clip == clip && MusicSource.isPlaying))
        {
            MusicSource.clip = clip;
            MusicSource.loop = true;
            MusicSource.Play();
        }
    }

    AudioClip FindClip(string name)
    {
        foreach (AudioClip clip in Clips)
        {
            if (clip.name == name)
            {
                return clip;
            }
        }
        return null;
    }
}
