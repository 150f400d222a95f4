// Stand-in for DragonBones, the skeletal animation plug-in: clips play by name, with the lengths the
// host gives each armature; the art itself is a blank placeholder. What plays is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        /// <summary>The armature's clips and their lengths in seconds.</summary>
        public Dictionary<string, float> ClipLengths = new Dictionary<string, float>();
        [NonSerialized] Animation player;

        public Animation animation
        {
            get { return player ?? (player = new Animation(this)); }
        }
    }

    public class Animation
    {
        readonly UnityArmatureComponent armature;
        string lastClip;

        internal Animation(UnityArmatureComponent armature)
        {
            this.armature = armature;
        }

        /// <summary>A null name plays the last clip again; playTimes 0 loops, -1 keeps the clip's own.</summary>
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            animationName = animationName ?? lastClip;
            lastClip = animationName;
            float length;
            armature.ClipLengths.TryGetValue(animationName ?? "", out length);
            Debug.Log(armature.name + " armature plays " + animationName + (playTimes == 0 ? " looped" : playTimes > 0 ? " x" + playTimes : ""));
            return new AnimationState { _duration = length, totalTime = length };
        }

        public void Stop(string animationName = null)
        {
            Debug.Log(armature.name + " armature stops " + (animationName ?? lastClip));
        }
    }

    public class AnimationState
    {
        public float _duration;
        public float totalTime;
    }
}
