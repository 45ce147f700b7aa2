/*
 * Extends the base card face with attack, life, subname and tag displays. Only the tag text is
 * written here; the other displays are exposed for callers to fill.
 */
using TMPro;
using UnityEngine;

namespace Game.BattleTable {
    public class ServantCardFace : CardFace {
        [SerializeField] private PropertyNumber _attackNumber;
        [SerializeField] private PropertyNumber _lifeNumber;
        [SerializeField] private TextMeshPro _subnameText;
        [SerializeField] private TextMeshPro _tagText;

        public void setTag(string tag) {
            _tagText.text = tag;
        }

        public TextMeshPro subnameText => _subnameText;
        public PropertyNumber attackPropNumber => _attackNumber;
        public PropertyNumber lifePropNumber => _lifeNumber;
    }
}
