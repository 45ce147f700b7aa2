/*
 * Defines the event that sets a card's armor. Two doEvent overloads build the EventArg: one takes
 * the previous armor from the caller, the other reads it with THHCard.getArmor before the event
 * starts. execute writes the new value into the card's CARD.ARMOR property through THHCard.setProp
 * and returns that task directly. The text members describe the new armor value, and Record saves
 * the card, the new value and the previous value.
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
    /// Lists SetCardPropEventDefine as a child, matching the setProp call in execute.
    /// </summary>
    [EventChildren(typeof(SetCardPropEventDefine))]
    public class SetArmorEventDefine : EventDefine ,IDescribableEventDefine, ICardEventDefine
    {
        /// <summary>
        /// The note tells translators that {0} is the card and {1} is the armor value.
        /// </summary>
        [TranslateMsg("{0}是卡，{1}是护甲值")]
        private const string TEMPLATE = "{0} 的护甲变为 {1}";
        public const string VAR_CARD = "卡牌";
        public const string VAR_VALUE = "值";
        /// <summary>
        /// Filled by the caller of doEvent, never by execute, so it holds the armor as it was when
        /// the event was created.
        /// </summary>
        public const string VAR_BEFORE_VALUE = "原值";
        
        public SetArmorEventDefine()
        {
            // The before-list and after-list are identical because execute adds no variables.
            beforeVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_BEFORE_VALUE,
                    type = typeof(int)
                },
                new EventVariableInfo()
                {
                    name = VAR_VALUE,
                    type = typeof(int)
                }
            };
            afterVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_BEFORE_VALUE,
                    type = typeof(int)
                },
                new EventVariableInfo()
                {
                    name = VAR_VALUE,
                    type = typeof(int)
                }
            };
        }
        
        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_VALUE, arg);
            record.setVar(VAR_BEFORE_VALUE, arg);
        }
        
        /// <summary>
        /// Not async: the task from setProp is returned as the event's own task. Unlike the heal
        /// event, there is no null check on the card.
        /// </summary>
        public override Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Card card = arg.getVar<Card>(VAR_CARD);
            int value = arg.getVar<int>(VAR_VALUE);
            
            // The value is an absolute setting, not a change. With armor 3 and a value of 5, armor
            // becomes 5 rather than 8, and VAR_BEFORE_VALUE holds 3.
            return THHCard.setProp(card, game, CARD.ARMOR, value);
        }

        public override string toString(EventArg arg)
        {
            // localizeTemplateString takes the arg but returns the constant TEMPLATE.
            return string.Format(localizeTemplateString(arg), localizeStringArgs(arg));
        }
        
        
        
        
        /// <summary>
        /// Lets the caller supply the previous armor instead of having it read from the card.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Card card, int value, int beforeValue)
        {
            SetArmorEventDefine eventDefine = game.getEventDefine<SetArmorEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_VALUE, value);
            arg.setVar(VAR_BEFORE_VALUE, beforeValue);
            return game.triggers.doEvent(arg);
        }
        
        /// <summary>
        /// Reads the current armor at call time, before any trigger runs, and uses it as
        /// VAR_BEFORE_VALUE.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Card card, int value)
        {
            int beforeValue = THHCard.getArmor(card, game);
            return doEvent(game, card, value, beforeValue);
        }

        #region 文本
        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg eventArg, IPlayer viewer)
        {
            // This event has no targets to describe.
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
            return this.localizeTemplateString(eventArg);
        }

        object[] IDescribableEventDefine.localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return this.localizeStringArgs(eventArg);
        }

        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg)
        {
            // The describing player is the owner of the card whose armor changes.
            return THHCard.getOwner(eventArg.getVar<Card>(VAR_CARD));
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            return Translations.EVENT_LOG_ITEM_NAME_ARMOR;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg)
        {
            // The log item name shows the new armor value, not the difference from the previous
            // value.
            return new object[]{eventArg.getVar<int>(VAR_VALUE)};
        }

        private string localizeTemplateString(EventArg eventArg)
        {
            return TEMPLATE;
        }
        
        private object[] localizeStringArgs(EventArg eventArg)
        {
            Card card =  eventArg.getVar<Card>(VAR_CARD);
            int value =  eventArg.getVar<int>(VAR_VALUE);
            // Fills {0} with the card's format string and {1} with the new armor value.
            return new object[]{card.getFormatString(), value};
        }
        #endregion
    }
}
