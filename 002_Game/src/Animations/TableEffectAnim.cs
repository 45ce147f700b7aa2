/*
 * Plays the effect of an animation define on the battle table: made under the table, placed from
 * the source card to the target card (or over an area the table gives), and advanced frame by
 * frame until it finishes.
 */
using System.Collections;
using Game.BattleTable;
using UnityEngine;

namespace Game.Animations
{
    public class TableEffectAnim : TableAnimation
    {
        public TableEffectAnim(AnimationDefine define, int sourceCardId, int targetCardId)
        {
            this.define = define;
            this.sourceCardId = sourceCardId;
            this.targetCardId = targetCardId;
        }
        public AnimationDefine define;
        public int sourceCardId;
        public int targetCardId;
        /// <summary>
        /// Where an area animation plays; a card-to-card animation has none.
        /// </summary>
        public Transform area;
        public TableEffect effect { get; private set; }
        protected float _time;

        public override IEnumerator update(BattleTableManager table)
        {
            effect = define.createEffect(table.transform);
            if (effect == null)
                yield break;
            effect.init(table, define, new VisualEffectInfo
            {
                srcTransform = area ? area : table.getCardTransform(sourceCardId),
                destTransform = area ? area : table.getCardTransform(targetCardId),
            });
            onEffectCreated(effect);
            while (!effect.isFinished())
            {
                effect.update(Time.deltaTime);
                _time += Time.deltaTime;
                yield return null;
            }
        }
        protected virtual void onEffectCreated(TableEffect effect)
        {
        }
    }
}
