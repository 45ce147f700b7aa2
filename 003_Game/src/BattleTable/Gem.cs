/*
 * Shows a current/max counter as text and drives the animator's Expand flag. Both values are
 * clamped at zero, and each setter redraws the text using the other's stored value; since both
 * start at 0, setting only the max first shows 0/max.
 */
using TMPro;
using UnityEngine;

namespace Game.BattleTable {
    public class Gem : MonoBehaviour {
        [SerializeField] private Animator _animator;
        [SerializeField] private TextMeshPro _gemText;

        private int value;
        private int maxValue;

        public void setExpand(bool expand) {
            _animator.SetBool("Expand", expand);
        }

        public void setGem(int gem) {
            value = Mathf.Max(gem, 0);
            _gemText.text = $"{value}/{maxValue}";
        }

        public void setMaxGem(int maxGem) {
            maxValue = Mathf.Max(maxGem, 0);
            _gemText.text = $"{value}/{maxValue}";
        }
    }
}
