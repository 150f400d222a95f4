// Stand-in for ProCamera2D, the camera plug-in: the camera follows its first target, shakes and
// plays cinematics by printing them; nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
        public Vector2 TargetOffset;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        /// <summary>
        /// Unlike ProCamera2D, which blends toward targets by their influence over the duration,
        /// this stub ignores targetInfluenceH, targetInfluenceV and duration.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default(Vector2))
        {
            CameraTarget target = new CameraTarget { TargetTransform = targetTransform, TargetOffset = targetOffset };
            CameraTargets.Add(target);
            Debug.Log("Camera follows " + targetTransform.name);
            return target;
        }

        public void RemoveAllCameraTargets(float duration = 0f)
        {
            CameraTargets.Clear();
            Debug.Log("Camera has no target");
        }

        void LateUpdate()
        {
            // The stub snaps to the first target that has a transform and does not follow a
            // weighted centre of all targets.
            foreach (CameraTarget target in CameraTargets)
                if (target.TargetTransform != null)
                {
                    transform.position = target.TargetTransform.position + (Vector3)target.TargetOffset;
                    break;
                }
        }
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        public void Shake()
        {
            Debug.Log("Camera shakes");
        }
    }

    public class ProCamera2DCinematics : MonoBehaviour
    {
        /// <summary>Seconds of game time from start to end.</summary>
        public float Duration = 2f;

        public event Action CinematicStarted;
        public event Action CinematicEnded;

        public void Play()
        {
            Debug.Log("Cinematic " + name + " starts");
            if (CinematicStarted != null)
                CinematicStarted();
            Invoke("End", Duration);
        }

        void End()
        {
            Debug.Log("Cinematic " + name + " ends");
            if (CinematicEnded != null)
                CinematicEnded();
        }
    }
}
