/*
 * Base for every board piece: it holds the position interpolator, the animator and a fixed height
 * set in the inspector, which subclasses may override through getHeight. destroy removes the
 * entire game object rather than only this component, and Unity finishes that destruction after
 * the current frame's update.
 */
using System;
using TouhouCardEngine;
using UnityEngine;

namespace Game.BattleTable
{
    public abstract class TableUnit : MonoBehaviour
    {
        [SerializeField]
        protected PositionLerp _positionLerp;
        [SerializeField]
        protected Animator _animator;
        [SerializeField]
        protected float _height;

        public PositionLerp positionLerp { get { return _positionLerp; } }
        public Animator animator { get { return _animator; } }

        public virtual float getHeight()
        {
            return _height;
        }
        public void destroy()
        {
            UnityEngine.Object.Destroy(gameObject); // 完全摧毁
        }
    }
}
