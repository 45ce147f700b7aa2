/*
 * Shared base for hero and minion displays: it holds public animation hooks and effect prefabs for
 * targeting, attack, damage, heal and death, plus one attack-hit flag. Only setAttackHit and
 * resetAttackHit change the flag, and nothing clears it automatically. It must therefore be reset
 * before a new attack if isAttackHit should reflect only that attack.
 */
using TouhouCardEngine;
using UI;
using UnityEngine;

namespace Game.BattleTable
{
    public abstract class TableCharacter : TableUnit
    {
        public SimpleAnim onSetDefine;
        public SimpleAnim onTargeted;
        public SimpleAnim onAttackStart;
        public SimpleAnim onAttack;
        public SimpleAnim onAttackEnd;
        public SimpleAnim onAttacked;
        public SimpleAnim onDamage;
        public ParticleSystem damageEffectPrefab;
        public SimpleAnim onHeal;
        public ParticleSystem healEffectPrefab;
        public SimpleAnim onDeath;

        private bool _attackHit;

        public void setAttackHit()
        {
            _attackHit = true;
        }
        public void resetAttackHit()
        {
            _attackHit = false;
        }
        public bool isAttackHit()
        {
            return _attackHit;
        }
    }
}
