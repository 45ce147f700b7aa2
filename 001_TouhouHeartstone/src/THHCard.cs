/*
 * Extension methods that give the game rules their view of a Card or CardSnapshot. A card's type
 * comes from its define, and its numbers and keywords come from its properties. Reads go straight
 * to the properties, while most changes run an event define's doEvent so that triggers see them.
 * Target checks collect every player's master and field cards and test each one against the target
 * condition port, at that index, of the effect's ActiveEntryNode. The snapshot versions read
 * stored properties and ignore the game argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// The rules' view of a card: its kind, its numbers and keywords, and what can be done to it.
    /// </summary>
    public static class THHCard
    {
        #region Kind
        /// <summary>
        /// A null card gives a null owner, and the type checks on a null card or a null define give
        /// false.
        /// </summary>
        public static Player getOwner(this Card card) => card?.owner;
        public static bool isServant(this Card card) => card?.define?.type == DEFINE.SERVANT;
        public static bool isMaster(this Card card) => card?.define?.type == DEFINE.MASTER;
        public static bool isSpell(this Card card) => card?.define?.type == DEFINE.SPELL;
        public static bool isSkill(this Card card) => card?.define?.type == DEFINE.SKILL;
        public static bool isItem(this Card card) => card?.define?.type == DEFINE.ITEM;
        /// <summary>
        /// A trap card is a spell that has the TRAP keyword. An effect is a trap when it carries
        /// the EVENT_TRAP tag.
        /// </summary>
        public static bool isTrap(this Card card, IGame game) => isSpell(card) && hasKeyword(card, game, KEYWORD.TRAP);
        public static bool isTrap(this Effect effect) => effect.hasTag(EFFECTTAG.EVENT_TRAP);
        public static string getFormatString(this Card card) => getFormatString(card?.define);
        /// <summary>
        /// The doubled braces are literal braces. For example, pool 1 and id 1001 give
        /// "{card:1:1001}"; a null define gives null.
        /// </summary>
        public static string getFormatString(this CardDefine define) => define == null ? null : $"{{card:{define.cardPoolId}:{define.id}}}";
        #endregion

        #region Properties
        public static Task<EventArg> setProp(this Card card, IGame game, string name, object value)
        {
            // The game is cast with as, so it is passed through only when it is a CardEngine.
            return SetCardPropEventDefine.doEvent(game as CardEngine, card, name, value);
        }
        public static int getCost(this Card card, IGame game) => card.getProp<int>(game, DEFINE.COST);
        public static int getAttack(this Card card, IGame game) => card.getProp<int>(game, DEFINE.ATTACK);
        public static int getLife(this Card card, IGame game) => card.getProp<int>(game, DEFINE.LIFE);
        /// <summary>
        /// Current life is the card's own value; until it has one, it is the card's full life.
        /// </summary>
        public static int getCurrentLife(this Card card, IGame game)
        {
            // A card with no CURRENT_LIFE property reports its full life. For example, an
            // untouched 5-life servant reads 5, and once set to 3 it reads 3.
            return card.getPropNames().Contains(CARD.CURRENT_LIFE) ? card.getProp<int>(game, CARD.CURRENT_LIFE) : getLife(card, game);
        }
        public static Task<EventArg> setCurrentLife(this Card card, IGame game, int value) => setProp(card, game, CARD.CURRENT_LIFE, value);
        public static int getArmor(this Card card, IGame game) => card.getProp<int>(game, CARD.ARMOR);
        public static Task<EventArg> loseArmor(this Card card, IGame game, int value)
        {
            // Armor is lowered by setting a new total. For example, armor 5 losing 2 runs
            // SetArmorEvent with 3.
            return SetArmorEventDefine.doEvent(game as CardEngine, card, getArmor(card, game) - value);
        }
        public static int getDamageReduce(this Card card, IGame game) => card.getProp<int>(game, DEFINE.DAMAGE_REDUCE);
        public static Task<EventArg> setDamageReduce(this Card card, IGame game, int value) => setProp(card, game, DEFINE.DAMAGE_REDUCE, value);
        public static Task<EventArg> setSpellDamage(this Card card, IGame game, int value) => setProp(card, game, DEFINE.SPELL_DAMAGE, value);
        public static bool isUsed(this Card card, IGame game) => card.getProp<bool>(game, CARD.IS_USED);
        public static Task<EventArg> setUsed(this Card card, IGame game, bool value) => setProp(card, game, CARD.IS_USED, value);
        public static bool isSilenced(this Card card, IGame game) => card.isSilenced(game);
        /// <summary>
        /// A card is dead when it was killed, when its life is gone, or, if asked, when it has left play.
        /// </summary>
        public static bool isDead(this Card card, IGame game, bool checkLife = true, bool checkPile = false)
        {
            // The ISDEAD flag set by kill is checked first and wins regardless of life or pile.
            if (card.getProp<bool>(game, CARD.ISDEAD))
                return true;
            // Life only counts for servants, masters and items, so a spell never dies from having
            // 0 life.
            if (checkLife && (isServant(card) || isMaster(card) || isItem(card)) && getCurrentLife(card, game) <= 0)
                return true;
            // With checkPile set, a card is dead when it is in any pile other than Field, Master
            // or Item. For example, a full-life servant returned to hand counts as dead.
            return checkPile && card.pile?.name != "Field" && card.pile?.name != "Master" && card.pile?.name != "Item";
        }
        #endregion

        #region Keywords
        /// <summary>
        /// Missing keywords read as an empty array, so hasKeyword gives false rather than throwing.
        /// </summary>
        public static string[] getKeywords(this Card card, IGame game) => card.getProp<string[]>(game, DEFINE.KEYWORDS) ?? new string[0];
        public static bool hasKeyword(this Card card, IGame game, string keyword) => getKeywords(card, game).Contains(keyword);
        public static Task<EventArg> setKeywords(this Card card, IGame game, string[] keywords) => setProp(card, game, DEFINE.KEYWORDS, keywords);
        /// <summary>
        /// Shield and stealth are used up once; a card given them holds them until they are lost.
        /// </summary>
        public static async Task InitConsumableKeywords(Card card, string[] keywords, IGame game)
        {
            // A null keyword list sets nothing.
            if (keywords == null)
                return;
            if (keywords.Contains(KEYWORD.SHIELD))
                await setProp(card, game, CARD.HAS_SHIELD, true);
            // Both the STEALTH and the PERMANENTSTEALTH keyword set the same HAS_STEALTH flag.
            if (keywords.Contains(KEYWORD.STEALTH) || keywords.Contains(KEYWORD.PERMANENTSTEALTH))
                await setProp(card, game, CARD.HAS_STEALTH, true);
        }
        public static async Task clearConsumableKeywords(Card card, IGame game)
        {
            // Each flag is cleared by its own property event, shield first, whether or not it was
            // set.
            await setProp(card, game, CARD.HAS_SHIELD, false);
            await setProp(card, game, CARD.HAS_STEALTH, false);
        }
        public static bool isShield(this Card card, IGame game) => card.getProp<bool>(game, CARD.HAS_SHIELD);
        public static Task<EventArg> loseShield(this Card card, IGame game) => setProp(card, game, CARD.HAS_SHIELD, false);
        public static bool isStealth(this Card card, IGame game) => card.getProp<bool>(game, CARD.HAS_STEALTH);
        public static Task<EventArg> loseStealth(this Card card, IGame game) => setProp(card, game, CARD.HAS_STEALTH, false);
        public static bool isDrain(this Card card, IGame game) => hasKeyword(card, game, KEYWORD.DRAIN);
        public static bool isPoisonous(this Card card, IGame game) => hasKeyword(card, game, KEYWORD.POISONOUS);
        public static bool isImmunity(this Card card, IGame game) => hasKeyword(card, game, KEYWORD.IMMUNITY);
        public static bool isCharge(this Card card, IGame game) => hasKeyword(card, game, KEYWORD.CHARGE);
        public static bool isFreeze(this Card card, IGame game) => card.getProp<bool>(game, CARD.IS_FROZEN);
        public static Task<EventArg> loseShackle(this Card card, IGame game) => setProp(card, game, CARD.IS_FROZEN, false);
        public static bool canBeCharged(this Card card, IGame game) => hasKeyword(card, game, KEYWORD.CAN_BE_CHARGED);
        public static int getChargedLevel(this Card card, IGame game) => card.getProp<int>(game, CARD.CHARGED_LEVEL);
        public static Task<EventArg> setChargeLevel(this Card card, IGame game, int value) => BeChargedEventDefine.doEvent(game as CardEngine, card, value);
        #endregion

        #region Attack
        public static bool isReady(this Card card, IGame game) => card.getProp<bool>(game, CARD.ISREADY);
        public static int getAttackTimes(this Card card, IGame game) => card.getProp<int>(game, CARD.ATTACK_TIMES);
        /// <summary>
        /// WINDFURY allows 2 attacks per turn; every other card gets 1.
        /// </summary>
        public static int getMaxAttackTimes(this Card card, IGame game) => hasKeyword(card, game, KEYWORD.WINDFURY) ? 2 : 1;
        /// <summary>
        /// A master or a servant on the field attacks when it has attack, is not frozen, has attacks left and
        /// has waited a turn, unless it charges or rushes.
        /// </summary>
        public static bool canAttackTest(this Card card, IGame game)
        {
            // Only masters and cards in the Field pile can attack at all.
            if (!isMaster(card) && card.pile?.name != "Field")
                return false;
            if (getAttack(card, game) <= 0 || isFreeze(card, game) || hasKeyword(card, game, KEYWORD.CANTATTACK))
                return false;
            // For example, a windfury servant that has attacked twice has 2 >= 2, so it is
            // refused.
            if (getAttackTimes(card, game) >= getMaxAttackTimes(card, game))
                return false;
            // Masters need not be ready. Servants need ISREADY, CHARGE or RUSH.
            return isMaster(card) || isReady(card, game) || isCharge(card, game) || hasKeyword(card, game, KEYWORD.RUSH);
        }
        #endregion

        #region Actions
        public static Task<EventArg> damage(this Card card, IGame game, Card source, int value) => DamageEventDefine.doEvent(game as CardEngine, card, source, value);
        public static Task<EventArg> heal(this Card card, IGame game, Card source, int value) => HealEventDefine.doEvent(game as CardEngine, card, source, value);
        public static Task<EventArg> lifesteal(this Card source, IGame game, int value) => LifestealEventDefine.doEvent(game as CardEngine, source, value);
        /// <summary>
        /// An item loses durability, which is its life.
        /// </summary>
        public static Task<EventArg> damageItem(this Card item, IGame game, int value) => setCurrentLife(item, game, getCurrentLife(item, game) - value);
        /// <summary>
        /// Killing only sets the ISDEAD flag, which isDead reads first.
        /// </summary>
        public static Task<EventArg> kill(this Card card, IGame game) => setProp(card, game, CARD.ISDEAD, true);
        public static Task<EventArg> discard(this Card card, IGame game) => DiscardEventDefine.doEvent(game as CardEngine, card);
        public static async Task destroy(IEnumerable<Card> cards, IGame game)
        {
            // ToArray takes a copy of the sequence before any death event runs, so each card given
            // is processed once.
            foreach (var card in cards.ToArray())
                await DeathEventDefine.doEvent(game as CardEngine, card);
        }
        /// <summary>
        /// The passive effects tagged as last words, of the card and of its buffs.
        /// </summary>
        public static (Effect, Buff)[] getDeathRattles(this Card card, IGame game)
        {
            var list = new List<(Effect, Buff)>();
            // Silence hides the define's last words but not those from buffs. Define effects are
            // paired with a null buff.
            if (!card.isSilenced(game))
                list.AddRange(card.define.getEffects().Where(e => e.hasTag(EFFECTTAG.PASSIVE_LASTWORD)).Select(e => (e, (Buff)null)));
            foreach (var buff in card.getBuffs())
                list.AddRange(buff.getEffects().Where(e => e.hasTag(EFFECTTAG.PASSIVE_LASTWORD)).Select(e => (e, buff)));
            return list.ToArray();
        }
        public static async Task removeAllBuffs(this Card card, IGame game)
        {
            foreach (var buff in card.getBuffs())
                await card.removeBuff(game, buff);
        }
        public static Task<EventArg> removeBuff(Card card, IGame game, Buff buff)
        {
            // The event runs only when the card has the buff; otherwise this completes at once
            // with null.
            return card.hasBuff(buff) ? RemoveBuffEventDefine.doEvent(game as CardEngine, card, buff) : Task.FromResult<EventArg>(null);
        }
        public static Task<EventArg> moveCardFromPileToPile(this Card card, CardEngine game, Pile from, Pile to, int position = -1) => THHPile.moveTo(from, game, card, to, position);
        public static Task<EventArg> addBuffs(Card[] cards, IGame game, BuffDefine buffDefine) => MassAddBuffEventDefine.doEvent(game as CardEngine, cards, buffDefine);
        /// <summary>
        /// Runs the effects that the card's use sets off, of its define and of its buffs.
        /// </summary>
        public static async Task triggerActiveEffect(this Card card, IGame game, Card[] targets)
        {
            // The define's effects run first, then each buff's, one after another. doEventIfValid
            // is passed the same targets each time.
            foreach (var effect in EffectHelper.getActiveEffects(card.define.getEffects()))
                await EffectTriggerEventDefine.doEventIfValid(game as CardEngine, card, null, effect, null, targets);
            foreach (var buff in card.getBuffs())
            {
                foreach (var effect in buff.getActiveEffects())
                    await EffectTriggerEventDefine.doEventIfValid(game as CardEngine, card, buff, effect, null, targets);
            }
        }
        #endregion

        #region Targets
        /// <summary>
        /// Whether each target meets the condition of its place in the effect's target list.
        /// </summary>
        public static bool isValidTargetSet(this Card card, IGame game, Buff buff, Effect effect, Card[] targets)
        {
            // Each target is checked against the condition at its own index, so the order of
            // targets matters. An empty array passes.
            for (int i = 0; i < targets.Length; i++)
            {
                if (!isValidTarget(card, game, buff, effect, i, targets[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Whether every target the effect asks for can be found among the characters in play.
        /// </summary>
        public static bool hasFullTargets(this Effect effect, IGame game, Card card, Buff buff)
        {
            var candidates = getCharactersInPlay(game);
            // Every index needs at least one live candidate. An effect with zero target checkers
            // passes at once.
            for (int i = 0; i < effect.getTargetCheckerCount(); i++)
            {
                if (!candidates.Any(c => isValidTarget(card, game, buff, effect, i, c)))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The characters in play that can be the effect's next target, after those chosen already.
        /// </summary>
        public static Card[] getAvaliableTargets(this Effect effect, IGame game, Card card, Buff buff, Card[] selectedTargets)
        {
            // The next index is the number already chosen, and null counts as none. For example,
            // with 1 chosen, candidates are tested against condition 1.
            int index = selectedTargets?.Length ?? 0;
            return getCharactersInPlay(game).Where(c => isValidTarget(card, game, buff, effect, index, c)).ToArray();
        }
        static Card[] getCharactersInPlay(IGame game)
        {
            // For each player the master comes first, then the field cards, with nulls removed.
            return (game as CardEngine).players.SelectMany(p => new[] { p.getMaster() }.Concat(p.getField())).Where(c => c != null).ToArray();
        }
        static bool isValidTarget(Card card, IGame game, Buff buff, Effect effect, int index, Card target)
        {
            // Dead targets never qualify. isDead is called with its defaults, life checked and
            // pile not checked.
            if (target == null || target.isDead(game))
                return false;
            // Stealth hides a target only from cards with a different owner.
            if (target.owner != card.owner && isStealth(target, game))
                return false;
            // Only a GeneratedActiveEffect carries per-index conditions. Any other effect accepts
            // every live, visible target.
            var entry = (effect as GeneratedActiveEffect)?.activeEntry;
            var condition = entry?.getTargetConditionPort(index);
            if (condition == null || !condition.hasValue())
                return true;
            var env = new FlowEnv(game as CardEngine, card, buff, null, effect);
            var flow = new Flow(env);
            var targetPort = entry.getOutputPort<ValueOutput>(ActiveEntryNode.getTargetPortName(index));
            // The candidate is placed on the entry's target output port, so a condition graph that
            // reads that port sees it.
            if (targetPort != null)
                flow.setValue(targetPort, target);
            var task = flow.getValue<bool>(condition);
            // As in checkCondition, a result still pending counts as false.
            return task.IsCompleted && task.Result;
        }
        #endregion

        #region Snapshots
        /// <summary>
        /// The same readers for a card as a snapshot kept it.
        /// </summary>
        public static bool isServant(this CardSnapshot card) => card?.define?.type == DEFINE.SERVANT;
        public static bool isMaster(this CardSnapshot card) => card?.define?.type == DEFINE.MASTER;
        public static bool isSpell(this CardSnapshot card) => card?.define?.type == DEFINE.SPELL;
        public static bool isSkill(this CardSnapshot card) => card?.define?.type == DEFINE.SKILL;
        public static bool isItem(this CardSnapshot card) => card?.define?.type == DEFINE.ITEM;
        public static bool isTrap(this CardSnapshot card, IGame game) => isSpell(card) && hasKeyword(card, game, KEYWORD.TRAP);
        public static object getProp(this CardSnapshot card, IGame game, string propName) => card.getProp(propName);
        public static int getCost(this CardSnapshot card, IGame game) => card.getProp<int>(DEFINE.COST);
        public static int getAttack(this CardSnapshot card, IGame game) => card.getProp<int>(DEFINE.ATTACK);
        public static int getLife(this CardSnapshot card, IGame game) => card.getProp<int>(DEFINE.LIFE);
        /// <summary>
        /// Any stored CURRENT_LIFE value is used; a snapshot without one falls back to full life.
        /// </summary>
        public static int getCurrentLife(this CardSnapshot card, IGame game) => card.getProp(CARD.CURRENT_LIFE) is object ? card.getProp<int>(CARD.CURRENT_LIFE) : card.getProp<int>(DEFINE.LIFE);
        public static int getArmor(this CardSnapshot card, IGame game) => card.getProp<int>(CARD.ARMOR);
        public static int getChargedLevel(this CardSnapshot card, IGame game) => card.getProp<int>(CARD.CHARGED_LEVEL);
        /// <summary>
        /// A snapshot counts as charged only when its level is above 0.
        /// </summary>
        public static bool isCharged(this CardSnapshot card, IGame game) => getChargedLevel(card, game) > 0;
        public static bool hasKeyword(this CardSnapshot card, IGame game, string keyword) => (card.getProp(DEFINE.KEYWORDS) as string[] ?? new string[0]).Contains(keyword);
        public static string[] getTags(this CardSnapshot card, IGame game) => card.getProp(DEFINE.TAGS) as string[] ?? new string[0];
        public static bool hasTag(this CardSnapshot card, IGame game, string tag) => getTags(card, game).Contains(tag);
        /// <summary>
        /// Only the define's effects are checked, so buffs are not counted. A null define gives
        /// false.
        /// </summary>
        public static bool hasBattlecry(this CardSnapshot card, IGame game) => card.define?.getEffects().Any(e => e.hasTag(EFFECTTAG.ACTIVE_PLAYED)) ?? false;
        public static bool hasDeathRattle(this CardSnapshot card, IGame game) => card.define?.getEffects().Any(e => e.hasTag(EFFECTTAG.PASSIVE_LASTWORD)) ?? false;
        #endregion
    }
}
