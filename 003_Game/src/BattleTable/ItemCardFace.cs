/*
 * Extends the base card face with attack and life number displays, exposed read-only for callers
 * to fill.
 */
using UnityEngine;

namespace Game.BattleTable {
    public class ItemCardFace : CardFace {
        [SerializeField] private PropertyNumber _attackNumber;
        [SerializeField] private PropertyNumber _lifeNumber;

        public PropertyNumber attackPropNumber => _attackNumber;
        public PropertyNumber lifePropNumber => _lifeNumber;
    }
}
