/*
 * Modifies a card's DEFINE.LIFE maximum and keeps current life consistent with it. afterAdd,
 * updateModifierValue and afterRemove adjust current life through THHCard when the buff is added,
 * when its value changes and when it is removed. A set modifier replaces life, and an additive one
 * shifts it.
 */
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class LifeModifier : IntPropModifier
    {
        public LifeModifier(int value) :
            base(DEFINE.LIFE, value)
        {
        }

        public LifeModifier(int value, bool isSet) :
            base(DEFINE.LIFE, value, isSet)
        {
        }

        public override async Task afterAdd(IGame game, Card card, Buff buff)
        {

            // Example: current life 3 with an additive value of 2 becomes 5. With isSet, it
            // becomes exactly 2.
            var value = getValueGeneric(buff);

            // 当生命值发生变化、并且生命值是赋值
            // 当前生命值变为修正值

            if (isSet)
            {
                await THHCard.setCurrentLife(card, game, value);
            }
            else
            {
                // 否则当前生命值增加相应的修正值
                await THHCard.setCurrentLife(card, game, THHCard.getCurrentLife(card, game) + value);
            }
        }

        public override async Task updateModifierValue(IGame game, Card card, Buff buff, int beforeValue)
        {
            var value = getValueGeneric(buff);

            // Fullness is measured before any change, by comparing current life with
            // THHCard.getLife.
            var isFull = THHCard.getCurrentLife(card, game) >= THHCard.getLife(card, game);

            // A zero delta, such as reapplying the same value, changes nothing.
            var delta = value - beforeValue;

            if (delta != 0)
            {
                // 如果是赋值
                if (isSet)
                {
                    await THHCard.setCurrentLife(card, game, value);
                }
                else
                {
                    // Worked case: with max 5 and current 3, a value change from 2 to 4 gives
                    // delta 2 and current 5. A change from 4 to 3 with current 3 at or under max
                    // leaves current at 3.
                    var life = THHCard.getLife(card, game);

                    if (isFull)
                    {
                        game?.logger?.logTrace($"由于{card}没有受伤，修正值变为{value}后重置生命值为{life}");

                        await THHCard.setCurrentLife(card, game, life);
                    }
                    else if (THHCard.getCurrentLife(card, game) > life)
                    {
                        // This branch covers a shrinking maximum: current life above it is clamped
                        // down to the maximum.
                        game?.logger?.logTrace($"由于{card}当前生命值{THHCard.getCurrentLife(card, game)}大于生命最大值{THHCard.getLife(card, game)}，重置生命值为{life}");

                        await THHCard.setCurrentLife(card, game, life);
                    }
                    else if (delta > 0)
                    {
                        game?.logger?.logTrace($"由于{card}受伤了，修正值变为{value}之后生命值变为{THHCard.getCurrentLife(card, game) + delta}");

                        await THHCard.setCurrentLife(card, game, THHCard.getCurrentLife(card, game) + delta);
                    }
                    else
                    {
                        game?.logger?.logTrace($"由于{card}受伤了，修正值变为{value}之后生命值保持不变");
                    }
                }
            }
        }

        public override Task afterRemove(IGame game, Card card, Buff buff)
        {
            var value = getValueGeneric(buff);

            // getLife here is the maximum without this buff, and maxLifeWithBuff the maximum with it.
            var maxLife = THHCard.getLife(card, game);

            // Example: a maximum of 4 without the buff and a +2 buff give 6. Current 6 or 5 resets
            // to 4, and current 3 stays at 3.
            var maxLifeWithBuff = isSet ? value : maxLife + value;

            var currentLife = THHCard.getCurrentLife(card, game);
            // 如果当前生命值超过上限，或者移除前是满血，重置为上限
            if (currentLife > maxLife || currentLife >= maxLifeWithBuff)
            {
                return THHCard.setCurrentLife(card, game, maxLife);
            }

            return Task.CompletedTask;
        }

        public override PropModifier Clone()
        {
            return new LifeModifier(defaultValue, isSet) { relatedPropName = relatedPropName };
        }
    }
}
