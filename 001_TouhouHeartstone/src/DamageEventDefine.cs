/*
 * Resolves one damage hit against a card and describes it for logs. doEvent packs the target,
 * source and requested amount into an EventArg and passes it to the game's trigger system. execute
 * then settles the hit in a fixed order: it rejects non-positive amounts, rejects targets outside
 * the Field, Master, Item or Skill piles, then checks immunity, then shield, then flat reduction,
 * and finally takes damage from armor before life. When damage lands, the applied amount is
 * written back as the actual-damage variable and onDealKeywords applies the source's poisonous and
 * drain effects. The describe methods pick a two-slot or three-slot template depending on whether
 * a source card is set.
 */
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using UnityEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// Event definition for damage. The attribute names SetCardPropEventDefine as this event's
    /// child event type.
    /// </summary>
    [EventChildren(typeof(SetCardPropEventDefine))]
    public class DamageEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        /// <summary>
        /// TEMPLATE_RECV is used when there is no source and fills target then amount. TEMPLATE_ATK
        /// fills source, target, then amount.
        /// </summary>
        [TranslateMsg("{0}是卡，{1}是伤害值")] 
        private const string TEMPLATE_RECV = "{0} 受到 {1} 点伤害";
        [TranslateMsg("{0}{1}是卡，{2}是伤害值")] 
        private const string TEMPLATE_ATK = "{0} 对 {1} 造成 {2} 点伤害";

        /// <summary>
        /// These names are the keys into the EventArg. doEvent, execute and the describe methods
        /// must all use the same constants.
        /// </summary>
        public const string VAR_TARGET = "卡牌";
        public const string VAR_DAMAGE_SOURCE = "伤害来源";
        public const string VAR_DAMAGE_VALUE = "伤害值";
        /// <summary>
        /// Only afterVariableInfos declares this key. execute sets it only on the paths where
        /// damage lands, so a canceled hit leaves it unset.
        /// </summary>
        public const string VAR_DAMAGED_VALUE = "实际伤害值";
        
        public DamageEventDefine()
        {
            // Variables supplied by doEvent before execution: the target card, the source card and
            // the requested amount.
            beforeVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_TARGET,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_DAMAGE_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_DAMAGE_VALUE,
                    type = typeof(int)
                }
            };

            afterVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_TARGET,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_DAMAGE_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_DAMAGE_VALUE,
                    type = typeof(int)
                },
                new EventVariableInfo()
                {
                    name = VAR_DAMAGED_VALUE,
                    type = typeof(int)
                }
            };
        }

        /// <summary>
        /// Copies the target and source card state and both damage values into the record.
        /// </summary>
        [System.Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardState(VAR_TARGET, arg);
            record.setCardState(VAR_DAMAGE_SOURCE, arg);
            record.setVar(VAR_DAMAGE_VALUE, arg);
            record.setVar(VAR_DAMAGED_VALUE, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var target = arg.getVar<Card>(VAR_TARGET);
            var source = arg.getVar<Card>(VAR_DAMAGE_SOURCE);
            var damageValue = arg.getVar<int>(VAR_DAMAGE_VALUE);

            // Zero or negative requests cancel at once, before the pile, immunity or shield
            // checks, so a shield is never spent on a zero-damage hit.
            if (damageValue < 1)
            {
                arg.isCanceled = true;
                return;
            }

            // Only cards in these four piles can take damage. A card in any other pile, for
            // example one that has already left play, cancels the event.
            if (target.pile.name != "Field" && target.pile.name != "Master" && target.pile.name != "Item" && target.pile.name != "Skill")
            {
                // 因为已经离场而免除伤害
                arg.isCanceled = true;
                game.logger.logTrace($"{target}不在战场，不受伤害");
                return;
            }
            
            
            // Immunity cancels the hit without touching shield, armor or life.
            if (THHCard.isImmunity(target, game))
            {
                // 免疫
                arg.isCanceled = true;
                game.logger.logTrace($"{target}免疫，不受伤害");
                return;
            }

            // A shield absorbs the whole hit whatever its size. The event is canceled, the shield
            // is removed, and reduction, armor and life are left alone.
            if (THHCard.isShield(target, game))
            {
                arg.isCanceled = true;
                game.logger.logTrace($"{target}受到伤害，失去圣盾");
                await THHCard.loseShield(target, game);
                return;
            }

            var damageReduce = THHCard.getDamageReduce(target, game);

            // Reduction is applied only when it is positive. For example, 5 damage with reduction
            // 2 gives 3, while reduction 7 gives -2, which falls to the cancel branch below.
            var finalDamage = damageReduce > 0 ? damageValue - damageReduce : damageValue;

            if (damageReduce > 0)
            {
                game.logger.logTrace($"{target}的伤害抵消{damageReduce}使伤害{damageValue}=>{finalDamage}");
            }
            
            if (finalDamage > 0)
            {
                // Armor soaks damage before life does.
                var armor = THHCard.getArmor(target, game);

                if (armor > 0)
                {
                    // Example: with armor 4 and damage 3, 3 armor is removed and life is
                    // unchanged. The keyword effects still run even though no life was lost.
                    if (armor >= finalDamage)
                    {
                        await THHCard.loseArmor(target, game, finalDamage);

                        game.logger.logTrace($"{target}受到{finalDamage}点伤害，护甲=>{THHCard.getArmor(target, game)}");
                        arg.setVar(VAR_DAMAGED_VALUE, finalDamage);
                        await onDealKeywords(game, source, target, finalDamage);
                    }
                    else
                    {
                        // Example: with armor 2 and damage 5 the leak is 3, so all 2 armor is
                        // removed and life drops by 3. The recorded actual damage is still 5, not
                        // just the part that reached life.
                        var leakDamage = finalDamage - armor;

                        await THHCard.loseArmor(target, game, armor);

                        await THHCard.setCurrentLife(target, game, THHCard.getCurrentLife(target, game) - leakDamage);
                        game.logger.logTrace($"{target}受到{finalDamage}点伤害，护甲=>{THHCard.getArmor(target, game)}，生命值=>{THHCard.getCurrentLife(target, game)}");
                        arg.setVar(VAR_DAMAGED_VALUE, finalDamage);
                        
                        await onDealKeywords(game, source, target, finalDamage);
                    }
                }
                else
                {
                    // With no armor the full damage comes off life. This method does not clamp
                    // life at zero and does not handle death.
                    await THHCard.setCurrentLife(target, game, THHCard.getCurrentLife(target, game) - finalDamage);

                    game.logger.logTrace($"{target}受到{finalDamage}点伤害，生命值=>{THHCard.getCurrentLife(target, game)}");

                    arg.setVar(VAR_DAMAGED_VALUE, finalDamage);
                    
                    await onDealKeywords(game, source, target, finalDamage);
                }
            }
            else
            {
                // The reduction met or exceeded the damage, so the event is canceled and the log
                // shows the original amount and the reduction.
                arg.isCanceled = true;
                game.logger.logTrace($"{target}的伤害{damageValue}被减伤{damageReduce}抵消");
            }
        }

        public override string toString(EventArg arg)
        {
            // The template and the argument array are both chosen by whether a source is set, so
            // their slot counts match.
            return string.Format(localizeTemplateString(arg), localizeStringArgs(arg));
        }

        /// <summary>
        /// Builds the arg with the three before-variables and returns the trigger system's task.
        /// The source may be null for sourceless damage, and the describe methods handle that case.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Card target, Card source, int value)
        {
            var define = game.getEventDefine<DamageEventDefine>();
            var arg = new EventArg(game, define);

            arg.setVar(VAR_TARGET, target);
            arg.setVar(VAR_DAMAGE_SOURCE, source);
            arg.setVar(VAR_DAMAGE_VALUE, value);
            return game.triggers.doEvent(arg);
        }
        
        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_TARGET);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg eventArg, IPlayer viewer)
        {
            // Wraps the source in a one-element array even when the source is null.
            return new DescribableCard[] {eventArg.getVar<Card>(VAR_DAMAGE_SOURCE)};
        }

        ICard ICardEventDefine.getCard(IEventArg eventArg)
        {
            return eventArg.getVar<Card>(VAR_TARGET);
        }

        string IDescribableEventDefine.toString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return toString(eventArg);
        }

        string IDescribableEventDefine.localizeTemplateString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return localizeTemplateString(eventArg);
        }

        object[] IDescribableEventDefine.localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return localizeStringArgs(eventArg);
        }

        /// <summary>
        /// The describing player is the target's owner, not the source's owner.
        /// </summary>
        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg) => THHCard.getOwner(eventArg.getVar<Card>(VAR_TARGET));

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg) => Translations.EVENT_LOG_ITEM_NAME_DAMAGE;
        
        /// <summary>
        /// The log item shows the actual damage from VAR_DAMAGED_VALUE, not the requested amount.
        /// </summary>
        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg) => new object[]{eventArg.getVar<int>(VAR_DAMAGED_VALUE)};

        private string localizeTemplateString(EventArg eventArg)
        {
            if (eventArg.getVar<Card>(VAR_DAMAGE_SOURCE) == null)
            {
                return TEMPLATE_RECV;
            }

            return TEMPLATE_ATK;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            var source = eventArg.getVar<Card>(VAR_DAMAGE_SOURCE);
            var target = eventArg.getVar<Card>(VAR_TARGET);
            // The argument order matches the templates: source, target, amount when there is a
            // source, and target, amount when there is none.
            var damagedValue = eventArg.getVar<int>(VAR_DAMAGED_VALUE);

            if (source != null)
            {
                return new object[] { source.getFormatString(), target.getFormatString(), damagedValue };
            }

            return new object[] { target.getFormatString(), damagedValue };
        }

        private async Task onDealKeywords(CardEngine game, Card source, Card card, int damage)
        {
            // With no source card, no keyword effects apply.
            if (source != null)
            {
                var poisonous = THHCard.isPoisonous(source, game);
                var lifesteal = THHCard.isDrain(source, game);

                // When the source is a master card acting on its owner's turn, the owner's item
                // adds its poisonous and drain flags by OR. On the opponent's turn the item is
                // ignored.
                if (THHCard.isMaster(source) && THHGame.getCurrentPlayer(game) == THHCard.getOwner(source))
                {
                    var item = THHPlayer.getItem(THHCard.getOwner(source));
                    
                    if (item != null)
                    {
                        poisonous |= THHCard.isPoisonous(item, game);
                        lifesteal |= THHCard.isDrain(item, game);
                    }
                }
                
                // Poisonous kills only servants, and it runs before lifesteal.
                if (poisonous && THHCard.isServant(card))
                {
                    await THHCard.kill(card, game);
                }

                if (lifesteal)
                {
                    // Lifesteal applies only to servant or master targets. It passes the full
                    // finalDamage, including any part that armor absorbed.
                    if (THHCard.isServant(card) || THHCard.isMaster(card))
                    {
                        await THHCard.lifesteal(source, game, damage);
                    }
                }
            }
        }
    }
}
