/*
 * Points the effect from its source toward its target on every frame and, when enabled, stretches
 * it by the distance between them. A missing target leaves the direction at zero, and a missing
 * source puts the effect at the world origin.
 */
using UnityEngine;

namespace Game.Animations
{
    public class VectorEffect : TableEffect
    {
        [Header("Scaling")]
        [SerializeField]
        private bool _scaleByDistance;

        [SerializeField]
        private Vector3 _scaleFactors = Vector3.zero;

        [SerializeField]
        private Vector3 _scaleMultiplier = Vector3.one;

        [SerializeField]
        private Transform _scaleRoot;

        protected override void updateAnim(float deltaTime) {
            Vector3 sourceP = sourceTransform ? sourceTransform.position : Vector3.zero;
            Vector3 destP = destTransform ? destTransform.position : sourceP;
            Vector3 dir = destP - sourceP;

            transform.position = sourceP;
            transform.forward = dir.normalized;

            if (_scaleByDistance) {
                float distFactor = dir.magnitude;

                // Each axis blends from 1 toward distance times multiplier by its factor, which
                // Lerp clamps to 0..1: distance 4, multiplier 1 and factor 0.5 give Lerp(1, 4,
                // 0.5) = 2.5, while factor 0 leaves that axis at 1.
                float x = Mathf.Lerp(1.0f, distFactor * _scaleMultiplier.x, _scaleFactors.x);
                float y = Mathf.Lerp(1.0f, distFactor * _scaleMultiplier.y, _scaleFactors.y);
                float z = Mathf.Lerp(1.0f, distFactor * _scaleMultiplier.z, _scaleFactors.z);
                var newScale = new Vector3(x, y, z);
                // When set, _scaleRoot is scaled instead of the effect itself, so the effect's
                // other children keep their scale.
                if (_scaleRoot)
                {
                    _scaleRoot.localScale = newScale;
                }
                else {
                    transform.localScale = newScale;
                }
            }
        }
    }
}
