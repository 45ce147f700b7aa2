/*
 * Silences a card through an event. doEvent stores the card on an EventArg and sends it through
 * game.triggers. When run, execute strips the card step by step. It flags it silenced and removes
 * its buffs, then disables the passive effects of its definition. Last, it clears keywords and
 * consumable keywords and zeroes spell damage and damage reduction. The explicit interface members
 * describe the card and its owner for logs and display from a fixed template.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// Declares SetCardPropEventDefine as a child; execute performs several THHCard setter calls.
    /// </summary>
    [EventChildren(typeof(SetCardPropEventDefine))]
    public class SilenceEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        [TranslateMsg("{0}是卡牌列表")] private const string TEMPLATE = "{0} 被封印";
        public const string VAR_CARD = "卡牌";

        public SilenceEventDefine()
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
            record.setCardState(VAR_CARD, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Card card = arg.getVar<Card>(VAR_CARD);
            // A null card ends execution quietly with no changes made.
            if (card == null)
            {
                return;
            }

            // The silence flag is set first, before buffs are removed and effects disabled.
            await THHCard.setProp(card, game, CARD.SILENCE, true);
            // Buffs go before the keyword and number resets below. Those resets then act on the
            // card with no buff left.
            await THHCard.removeAllBuffs(card, game);
            // Only effects from the card's definition that implement IPassiveEffect are disabled;
            // others on the definition are left alone.
            foreach (Effect effect in card.define.getEffects().Where(e => e is IPassiveEffect))
            {
                // Each disable is awaited before the next, so the effects are switched off one at
                // a time in definition order.
                await effect.disable(game, card, null);
            }

            // An empty array replaces the keyword list, so the card ends with no keywords rather
            // than a filtered set.
            await THHCard.setKeywords(card, game, new string[0]);
            await THHCard.clearConsumableKeywords(card, game);
            // Spell damage and damage reduction are set to 0 outright, not reduced by some amount.
            await THHCard.setSpellDamage(card, game, 0);
            await THHCard.setDamageReduce(card, game, 0);
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        public static Task<EventArg> doEvent(CardEngine game, Card card)
        {
            SilenceEventDefine eventDefine = game.getEventDefine<SilenceEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD, card);
            return game.triggers.doEvent(arg);
        }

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
            // The log's player is the silenced card's owner.
            return eventArg.getVar<Card>(VAR_CARD).getOwner();
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            return Translations.EVENT_LOG_ITEM_NAME_SEAL;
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
            // The template's single {0} slot receives the card's format string.
            return new object[]
            {
                card.getFormatString(),
            };
        }
    }
}
