/*
 * Sends a card to its owner's grave when it is drawn into a full hand. newEvent only builds the
 * event argument with the player and card, so the caller must dispatch it. execute then moves the
 * card from the player's deck to the end of the grave. The explicit interface members feed log and
 * description views: the card is the subject, there are no targets, and the text comes from
 * TEMPLATE filled with the player's name and the card's format string.
 */
using MukioI18n;
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone {
    /// <summary>
    /// The attribute declares MoveCardEventDefine as a child event of this one.
    /// </summary>
    [EventChildren(typeof(MoveCardEventDefine))]
    public class BurnEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine {
        [TranslateMsg("{0}是玩家，{1}是手牌")]
        private const string TEMPLATE = "{0}抽{1}，但是由于手牌已满它被送入墓地";
        public const string VAR_CARD = "卡牌";
        public const string VAR_PLAYER = "玩家";

        public BurnEventDefine()
            : base() {
            // The before and after variables are the same pair, because execute writes no result
            // variable back.
            this.beforeVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name=VAR_PLAYER, type=typeof(Player) },
                new EventVariableInfo(){ name=VAR_CARD, type=typeof(Card) },
            };
            this.afterVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name=VAR_PLAYER, type=typeof(Player) },
                new EventVariableInfo(){ name=VAR_CARD, type=typeof(Card) },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record) {
            record.setVar(VAR_PLAYER, arg);
            record.setCardState(VAR_CARD, arg);
        }

        public override Task execute(IEventArg arg) {
            var game = arg.game;
            var player = arg.getVar<Player>(VAR_PLAYER);
            var card = arg.getVar<Card>(VAR_CARD);
            // The trace text is built inline, so it does not use TEMPLATE or the localized
            // arguments.
            game.logger.logTrace($"{player}的手牌已经满了，{card}被送入墓地");
            // The source pile is always the player's deck, not card.pile. Passing the grave's
            // current count as the position appends the card after its last entry. For example, a
            // grave of 3 cards takes the card at index 3.
            return THHPile.moveTo(player.getDeck(), game, card, player.getGrave(), player.getGrave().count);
        }

        public override string toString(EventArg arg) {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        /// <summary>
        /// Unlike doEvent in the sibling events, this method returns the argument without
        /// dispatching it.
        /// </summary>
        public static EventArg newEvent(CardEngine game, Player player, Card card) {
            var def = game.getEventDefine<BurnEventDefine>();
            var arg = new EventArg(game, def);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_CARD, card);
            return arg;
        }

        DescribableCard IDescribableEventDefine.getCard(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) {
            // A burned card has no targets, so descriptions get null here.
            return null;
        }

        Interfaces.ICard ICardEventDefine.getCard(Interfaces.IEventArg arg) {
            return arg.getVar<Card>(VAR_CARD);
        }

        string IDescribableEventDefine.toString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) {
            return toString(eventArg);
        }

        string IDescribableEventDefine.localizeTemplateString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) {
            return localizeTemplateString();
        }

        object[] IDescribableEventDefine.localizeStringArgs(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) {
            return localizeStringArgs(eventArg);
        }

        Player IDescribableEventDefine.getPlayer(Interfaces.IGame game, EventArg eventArg) {
            return eventArg.getVar<Player>(VAR_PLAYER);
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(Interfaces.IGame game, EventArg eventArg) {
            return Translations.EVENT_LOG_ITEM_NAME_MILL;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(Interfaces.IGame game, EventArg eventArg) {
            // The mill log item name template takes no arguments.
            return null;
        }

        private string localizeTemplateString() {
            return TEMPLATE;
        }
        private object[] localizeStringArgs(EventArg eventArg) {
            var player = eventArg.getVar<Player>(VAR_PLAYER);
            var card = eventArg.getVar<Card>(VAR_CARD);
            // The player's name and the card's format string fill {0} and {1} of TEMPLATE, in that
            // order.
            return new object[] { player.name,card.getFormatString() };
        }
    }
}
