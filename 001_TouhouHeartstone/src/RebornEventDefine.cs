/*
 * Declares the revive event. The static doEvent packs a player, a card and a board position into
 * an EventArg and passes it to the game's trigger system, which later calls execute to move the
 * card from that player's grave onto the field through THHPlayer.tryEnterField. The same three
 * variables appear in both the before and after lists. The other members describe the event for
 * the log: a fixed template filled with the player's name and the card's format string, and
 * explicit interface methods that forward to the private helpers.
 */
using System;
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// Lists EnterFieldEventDefine as a child event type, which matches the field entry that
    /// execute performs.
    /// </summary>
    [EventChildren(typeof(EnterFieldEventDefine))]
    public class RebornEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        /// <summary>
        /// The attribute's note tells translators that {0} is the player and {1} is the card, the
        /// same order that localizeStringArgs returns.
        /// </summary>
        [TranslateMsg("{0}是玩家，{1}是卡")]
        const string TEMPLATE = "{0} 复活了 {1}";
        /// <summary>
        /// doEvent, execute, Record and the describe methods all look up variables by these keys,
        /// so renaming one string breaks those lookups.
        /// </summary>
        public const string VAR_CARD = "卡牌";
        public const string VAR_PLAYER = "玩家";
        public const string VAR_POSITION = "位置";

        public RebornEventDefine()
        {
            // The before and after lists are the same because execute only reads variables and
            // writes none back to the arg.
            beforeVariableInfos = new[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER, type = typeof(Player)
                },
                new EventVariableInfo
                {
                    name = VAR_CARD, type = typeof(Card),
                },
                new EventVariableInfo
                {
                    name = VAR_POSITION, type = typeof(int)
                }
            };
            afterVariableInfos = new[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER, type = typeof(Player)
                },
                new EventVariableInfo
                {
                    name = VAR_CARD, type = typeof(Card),
                },
                new EventVariableInfo
                {
                    name = VAR_POSITION, type = typeof(int)
                }
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // The card goes through setCardState, while player and position go through setVar.
            record.setVar(VAR_PLAYER, arg);
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_POSITION, arg);
        }

        public override Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            var player = arg.getVar<Player>(VAR_PLAYER);
            var card = arg.getVar<Card>(VAR_CARD);
            int position = arg.getVar<int>(VAR_POSITION);
            game.logger.logTrace($"{player}复活{card.define.GetType().Name}位于{position}");
            // The grave is passed as the source zone. Returning the inner Task lets whoever awaits
            // the event wait for the field entry to finish.
            return THHPlayer.tryEnterField(player, game, THHPlayer.getGrave(player), card, position);
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        /// <summary>
        /// For example, doEvent(game, p, c, 2) builds an arg with player p, card c and position 2,
        /// and its Task resolves to that arg once the triggers have run.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Player player, Card card, int position)
        {
            // Uses the define instance the engine already holds, not a new one, so it shares state
            // with the rest of the game.
            RebornEventDefine define = game.getEventDefine<RebornEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_POSITION, position);
            return game.triggers.doEvent(arg);
        }

        /// <summary>
        /// Gives card-based event handling the revived card read from the arg.
        /// </summary>
        ICard ICardEventDefine.getCard(IEventArg arg)
        {
            return arg.getVar<Card>(VAR_CARD);
        }

        /// <summary>
        /// The viewer is not used, so every viewer is shown the same card.
        /// </summary>
        DescribableCard IDescribableEventDefine.getCard(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            // A revive has no separate targets, so this returns null and not an empty array.
            return null;
        }

        string IDescribableEventDefine.toString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            return toString(eventArg);
        }

        string IDescribableEventDefine.localizeTemplateString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            return localizeTemplateString();
        }

        object[] IDescribableEventDefine.localizeStringArgs(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            return localizeStringArgs(eventArg);
        }

        Player IDescribableEventDefine.getPlayer(Interfaces.IGame game, EventArg eventArg)
        {
            return eventArg.getVar<Player>(VAR_PLAYER);
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(Interfaces.IGame game, EventArg eventArg)
        {
            // The log item name is a fixed translation key with no placeholders, which is why
            // localizeLogItemNameArgs returns null.
            return Translations.EVENT_LOG_ITEM_NAME_REVIVE;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(Interfaces.IGame game, EventArg eventArg)
        {
            return null;
        }

        private string localizeTemplateString()
        {
            return TEMPLATE;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            // Player and card must both be set before this runs, because .name and
            // getFormatString() dereference them with no null check.
            var player = eventArg.getVar<Player>(VAR_PLAYER);
            var card = eventArg.getVar<Card>(VAR_CARD);
            return new[]
            {
                player.name, card.getFormatString()
            };
        }
    }
}
