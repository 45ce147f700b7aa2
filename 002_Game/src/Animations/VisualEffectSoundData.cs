/*
 * One sound that TableEffect plays when its elapsed time passes time, optionally attached to the
 * effect.
 */
using UnityEngine;
using System;

namespace Game.Animations
{
    [Serializable]
    public class VisualEffectSoundData
    {
        public float time; //time from start of animation to play sound
        public float duration; //duration for sound
        public AudioClip clip;
        public bool attachToEffect;
        public bool loop;
    }
}
