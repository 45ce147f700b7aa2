/*
 * Defines the event for completing a mission card. doEvent wraps the card in an EventArg and
 * passes it to the trigger system. execute logs the completion and awaits THHPile.moveTo with the
 * owner's head card, the mission card and the owner's grave pile. The explicit interface members
 * build the description, the log name and the player from the stored card.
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
    /// Lists MoveCardEventDefine as a child, the move that execute performs.
    /// </summary>
    [EventChildren(typeof(MoveCardEventDefine))]
    public class MissionCompleteEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        /// <summary>
        /// The note tells translators that {0} is the card.
        /// </summary>
        [TranslateMsg("{0}是卡")]
        private const string TEMPLATE = "任务 {0} 完成";
        public const string VAR_CARD = "卡牌";

        public MissionCompleteEventDefine()
        {
            beforeVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                }
            };
            // The after-list matches the before-list because execute adds no variables.
            afterVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                }
            };
        }
        
        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // Only the card's state is recorded; this event carries no other variables.
            record.setCardState(VAR_CARD, arg);
        }
        
        public async override Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Card card = arg.getVar<Card>(VAR_CARD);
            // The owner is found from the card itself and supplies both the head and the grave for
            // the move.
            Player player = THHCard.getOwner(card);
            game.logger.logTrace($"任务完成 : {card}");
            // Awaited so the card has finished moving before this event's task completes.
            await THHPile.moveTo(THHPlayer.getHead(player), game, card, THHPlayer.getGrave(player));
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        public static Task<EventArg> doEvent(CardEngine game,Card card)
        {
            // The event definition instance comes from the engine, not from a new object.
            MissionCompleteEventDefine eventDefine = game.getEventDefine<MissionCompleteEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD, card);
            return game.triggers.doEvent(arg);
        }

        ICard ICardEventDefine.getCard(IEventArg arg)
        {
            return arg.getVar<Card>(VAR_CARD);
        }

        #region 文本
        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        /// <summary>
        /// This event has no targets to describe.
        /// </summary>
        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return null;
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

        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg)
        {
            // The describing player is the owner of the mission card.
            return THHCard.getOwner(eventArg.getVar<Card>(VAR_CARD));
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            return Translations.EVENT_LOG_ITEM_NAME_MISSION;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg)
        {
            // The mission log name template takes no arguments.
            return null;
        }

        private string localizeTemplateString()
        {
            return TEMPLATE;
        }
        
        private object[] localizeStringArgs(EventArg eventArg)
        {
            Card card = eventArg.getVar<Card>(VAR_CARD);
            // Only {0} is filled, matching the single placeholder in TEMPLATE.
            return new object[]{card.getFormatString()};
        }
        #endregion
    }
}
