/*
 * Keeps the camera viewport centred and shrinks it when the screen aspect falls outside the
 * configured range, so the view keeps its safe shape with bars on the sides or top and bottom. It
 * runs in edit mode too. OnEnable applies the current aspect, Update reapplies only when the
 * aspect changes, and OnDisable restores the full viewport.
 */
using UnityEngine;

namespace Game.BattleTable {
    [ExecuteAlways]
    public class CameraLimiter : MonoBehaviour {
        /// <summary>
        /// A value of zero or below turns off this bound, and the same holds for the maximum.
        /// </summary>
        [SerializeField] private float _safeAspectMin = -1;
        [SerializeField] private float _safeAspectMax = -1;

        [SerializeField] private Camera _camera;

        private float lastAspect;

        private void OnEnable() {
            float currentAspect = (float)Screen.width / Screen.height;
            updateCamera(currentAspect);
        }

        private void OnDisable() {
            if (!_camera) {
                return;
            }
            var rect = _camera.rect;
            rect.size = Vector2.one;
            rect.center = new Vector2(0.5f, 0.5f);
            _camera.rect = rect;
        }

        private void Update() {
            float currentAspect = (float)Screen.width / Screen.height;
            if (currentAspect != lastAspect) {
                lastAspect = currentAspect;
                updateCamera(currentAspect);
            }
        }

        private void updateCamera(float currentAspect) {
            if (!_camera) {
                return;
            }

            var rectSize = new Vector2(1, 1);
            // Example: min 1.5 on a 1.2 screen gives height 1 / (1.5 / 1.2) = 0.8, so the visible
            // area has aspect 1.5. Max 2 on a 2.5 screen gives width 0.8.
            if (_safeAspectMin > 0 && currentAspect < _safeAspectMin) {
                // correct by vertical
                rectSize = new Vector2(1, 1 / (_safeAspectMin / currentAspect));
            }
            else if (_safeAspectMax > 0 && currentAspect > _safeAspectMax) {
                // correct by horizontal
                rectSize = new Vector2(_safeAspectMax / currentAspect, 1);
            }

            var rect = _camera.rect;
            rect.size = rectSize;
            rect.center = new Vector2(0.5f, 0.5f);
            _camera.rect = rect;
        }
    }
}
