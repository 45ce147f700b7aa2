/*
 * Defines the heal event, which clamps a heal to the card's missing life. A caller uses doEvent to
 * put the target card, the source card and the requested amount into an EventArg and passes it to
 * game.triggers.doEvent. execute then clamps the amount, writes the new current life and stores
 * the amount actually healed under VAR_HEALED_VALUE. The text members and the log-name arguments
 * read that stored amount, so they are only meaningful once execute has run. Record copies the
 * same four variables into an event record.
 */
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;
using UnityEngine;
using MukioI18n;

namespace TouhouHeartstone
{
    /// <summary>
    /// Lists SetCardPropEventDefine as a child event type of this event.
    /// </summary>
    [EventChildren(typeof(SetCardPropEventDefine))]
    public class HealEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        /// <summary>
        /// The note tells translators that {0} is the card and {1} is the heal amount.
        /// localizeStringArgs fills {0} with the card's format string and {1} with the healed
        /// value, not the requested value.
        /// </summary>
        [TranslateMsg("{0}是卡，{1}是治疗量")]
        private const string TEMPLATE = "治疗 {0} {1} 点生命值";
        public const string VAR_CARD = "卡牌";
        public const string VAR_VALUE = "值";
        public const string VAR_HEAL_SOURCE = "治疗来源";
        /// <summary>
        /// Written only by execute, which is why it appears in the after-list and not in the
        /// before-list.
        /// </summary>
        public const string VAR_HEALED_VALUE = "实际治疗值";
        
        public HealEventDefine()
        {
            // The variables a heal event carries before execute runs: the target, the source and
            // the requested amount.
            beforeVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_HEAL_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_VALUE,
                    type = typeof(int)
                }
            };
            // Same as the before-list plus VAR_HEALED_VALUE, which execute adds.
            afterVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_HEAL_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_VALUE,
                    type = typeof(int)
                },
                new EventVariableInfo()
                {
                    name = VAR_HEALED_VALUE,
                    type = typeof(int)
                }
            };
        }
        
        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardState(VAR_CARD, arg);
            record.setCardState(VAR_HEAL_SOURCE, arg);
            record.setVar(VAR_VALUE, arg);
            record.setVar(VAR_HEALED_VALUE, arg);
        }
        
        public async override Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Card card = arg.getVar<Card>(VAR_CARD);
            int value = arg.getVar<int>(VAR_VALUE);
            // With no target card the method returns early, and VAR_HEALED_VALUE is never written
            // on this arg.
            if (card == null)
            {
                return;
            }
            
            // Caps the heal at the life missing from the maximum. For example, with max life 30,
            // current life 25 and a request of 8, the result is min(8, 5) = 5.
            int healedValue = Math.Min(value, THHCard.getLife(card, game) - THHCard.getCurrentLife(card, game));
            if(healedValue > 0)
            {
                // Reads current life again and adds the clamped amount, so the card never goes
                // above getLife.
                await THHCard.setCurrentLife(card, game, THHCard.getCurrentLife(card, game) + healedValue);
                game.logger.logTrace($"{card}恢复{healedValue}点生命值，生命值=>{THHCard.getCurrentLife(card, game)}");
            }
            else
            {
                // A full-life card, a negative request or current life above max would give zero
                // or less; this is reported as 0, never as a negative heal.
                healedValue = 0;
                game.logger.logTrace($"{card}没有恢复生命值，生命值=>{THHCard.getCurrentLife(card, game)}");
            }
            // Stored for after-listeners and for callers of doEvent. LifestealEventDefine reads
            // this key from the returned EventArg.
            arg.setVar(VAR_HEALED_VALUE, healedValue);
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }
        
        
        
        /// <summary>
        /// The returned EventArg is the same object execute writes VAR_HEALED_VALUE into, so
        /// callers can read the actual heal from it.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game,Card card, Card source, int value)
        {
            HealEventDefine eventDefine = game.getEventDefine<HealEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_HEAL_SOURCE, source);
            arg.setVar(VAR_VALUE, value);
            return game.triggers.doEvent(arg);
        }

        #region 文本

        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return null;
        }

        ICard ICardEventDefine.getCard(IEventArg eventArg)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        string IDescribableEventDefine.toString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return this.toString(eventArg);
        }

        string IDescribableEventDefine.localizeTemplateString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return this.localizeTemplateString();
        }

        object[] IDescribableEventDefine.localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return this.localizeStringArgs(eventArg);
        }

        /// <summary>
        /// The describing player is the owner of the healed card, not of the source.
        /// </summary>
        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg)
        {
            return THHCard.getOwner(eventArg.getVar<Card>(VAR_CARD));
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            return Translations.EVENT_LOG_ITEM_NAME_HEAL;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg)
        {
            // The log item name shows the actual healed amount rather than the requested one.
            return new object[]{eventArg.getVar<int>(VAR_HEALED_VALUE)};
        }

        private string localizeTemplateString()
        {
            return TEMPLATE;
        }
        
        private object[] localizeStringArgs(EventArg eventArg)
        {
            Card card = eventArg.getVar<Card>(VAR_CARD);
            // Uses the healed value, so the description reflects the clamped amount from execute.
            int value = eventArg.getVar<int>(VAR_HEALED_VALUE);
            return new object[]{card.getFormatString(), value};
        }

        #endregion
        
    }
}
