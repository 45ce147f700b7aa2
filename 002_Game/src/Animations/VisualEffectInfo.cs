/*
 * Carries the source and target transforms that TableEffect.init copies.
 */
using UnityEngine;

namespace Game.Animations
{
    public class VisualEffectInfo
    {
        public Transform srcTransform;
        public Transform destTransform;
    }
}
