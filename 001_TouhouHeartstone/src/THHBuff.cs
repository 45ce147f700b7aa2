/*
 * Buff helpers that route property changes through an event, read the hidden-to-visible flag, and
 * query active effects. Effects count as full-target only when their condition holds and all their
 * targets are available.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public static class THHBuff
    {
        public static Task<EventArg> setProp(this Buff buff, IGame game, string name, object value)
        {
            // The change is raised through BuffPropertyChangeEventDefine rather than written
            // directly; the "as" cast passes null when game is not a CardEngine.
            return BuffPropertyChangeEventDefine.doEvent(game as CardEngine, buff, name, value);
        }

        public static bool isHiddenToVisible(this Buff buff)
        {
            return buff.getProp<bool>(BUFF.HIDDEN_TO_VISIBLE);
        }

        public static Effect[] getActiveEffects(this Buff buff)
        {
            return EffectHelper.getActiveEffects(buff.getEffects());
        }

        public static Effect[] getFullTargetActiveEffects(this Buff buff, CardEngine game, Card source)
        {
            // Each effect's condition is checked with a fresh EffectEnv holding game, source and
            // buff.
            return getActiveEffects(buff).Where(e => e.checkCondition(new EffectEnv(game, source, buff, null, e)) && e.hasFullTargets(game, source, buff)).ToArray();
        }

        public static bool hasFullTargetActiveEffect(this Buff buff, CardEngine game, Card source)
        {
            return getActiveEffects(buff).Any(e => e.checkCondition(new EffectEnv(game, source, buff, null, e)) && e.hasFullTargets(game, source, buff));
        }

        /// <summary>
        /// The largest checker count among active effects; the empty check is needed because Max
        /// throws on an empty sequence.
        /// </summary>
        public static int getTargetCheckerCount(this Buff buff)
        {
            var array = getActiveEffects(buff);
            if (array.Length == 0) return 0;
            return array.Max(e => e.getTargetCheckerCount());
        }
    }

}
