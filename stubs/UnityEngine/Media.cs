// Stand-in for the Unity engine's animation, sprites, audio, events, UI button, the sign-in service
// (Social) and the renderer's screenshots. What would be seen or heard is printed instead.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        /// <summary>
        /// Only logs the trigger name; unlike Unity, no animator parameter is set and no animation
        /// state changes.
        /// </summary>
        public void SetTrigger(string name)
        {
            Debug.Log(gameObject.name + " animator: " + name);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>A clip with its name and no sound data.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Play sets this and nothing here clears it, unlike Unity, where it turns false once the
        /// clip ends or the source stops.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log((loop ? "Music: " : "Sound: ") + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("Sound: " + oneShot.name);
        }
    }

    /// <summary>The sign-in service's stand-in: the local user signs in at once.</summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
            callback(localUser.authenticated);
        }
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: local user signed in");
            callback(authenticated);
        }
    }

    /// <summary>The renderer's stand-in: a blank placeholder picture.</summary>
    public static class ScreenCapture
    {
        const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, Convert.FromBase64String(BlankPng));
            Debug.Log("Screenshot: " + path);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            if (listeners != null)
                listeners();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
