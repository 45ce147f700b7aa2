/*
 * Freezes a card through an event. doEvent stores the card on an EventArg and sends it through
 * game.triggers. execute sets the card's IS_FROZEN property to true. The explicit interface
 * members expose that card, its owner and a fixed template for logs and display, and they ignore
 * the viewer.
 */
using System;
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// The attribute names SetCardPropEventDefine as a child of this event, and execute's only
    /// action is a THHCard.setProp call.
    /// </summary>
    [EventChildren(typeof(SetCardPropEventDefine))]
    public class ShackleEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        [TranslateMsg("{0}是卡牌列表")] private const string TEMPLATE = "{0} 被禁锢";
        public const string VAR_CARD = "卡牌";

        public ShackleEventDefine()
        {
            beforeVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
            };
            afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
            };
        }


        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // Records the card's state under the card variable, not just a reference to it.
            record.setCardState(VAR_CARD, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Card card = arg.getVar<Card>(VAR_CARD);
            // Setting the flag is the whole effect. It is set to true even if already frozen, and
            // no other property is touched.
            await THHCard.setProp(card, game, CARD.IS_FROZEN, true);
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        /// <summary>
        /// Only the card is stored; the acting player is not kept and is later read from the card's
        /// owner.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Card card)
        {
            ShackleEventDefine eventDefine = game.getEventDefine<ShackleEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD, card);
            return game.triggers.doEvent(arg);
        }

        ICard ICardEventDefine.getCard(IEventArg arg)
        {
            return arg.getVar<Card>(VAR_CARD);
        }

        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return null;
        }

        string IDescribableEventDefine.toString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return toString(eventArg);
        }

        string IDescribableEventDefine.localizeTemplateString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return localizeTemplateString();
        }

        object[] IDescribableEventDefine.localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return localizeStringArgs(eventArg);
        }

        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg)
        {
            // The log's player is the frozen card's owner, not whoever caused the freeze.
            return eventArg.getVar<Card>(VAR_CARD).getOwner();
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            return Translations.EVENT_LOG_ITEM_NAME_SHACKLE;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg)
        {
            return null;
        }

        private string localizeTemplateString()
        {
            return TEMPLATE;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            Card card = eventArg.getVar<Card>(VAR_CARD);
            // The template's single {0} slot takes the card's format string.
            return new object[] { card.getFormatString(), };
        }
    }
}
