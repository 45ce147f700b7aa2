/*
 * Runs a duel. One card is picked at random from each side's candidate array, both picks are
 * revealed, and the player wins only when the opponent's pick is null or the player's card costs
 * more. doEvent stores only the player and the two candidate arrays. execute, called by the
 * trigger system, writes the two picked cards and a bool result back onto the same EventArg, and
 * the describe methods later read them there to choose between the win, loss and null templates.
 */
using System;
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class RevealDuelEventDefine : EventDefine, IDescribableEventDefine
    {
        /// <summary>
        /// All three templates use {0} for the player, {1} for the player's card and {2} for the
        /// opponent's card. TEMPLATE_NULL uses only {0}, and string.Format ignores the extra
        /// arguments.
        /// </summary>
        [TranslateMsg("{0}是玩家，{1}是自己的卡，{2}是对手的卡")]
        const string TEMPLATE_WIN = "{0}发动了对决，揭示了:{1}。 对手揭示了：{2}。结果是胜利！";
        [TranslateMsg("{0}是玩家，{1}是自己的卡，{2}是对手的卡")]
        const string TEMPLATE_LOSE = "{0}发动了对决，揭示了:{1}。 对手揭示了：{2}。结果是失败。";
        [TranslateMsg("{0}是玩家")]
        const string TEMPLATE_NULL = "{0}发动了对决 揭示了个寂寞，输掉了对决。";
        public const string VAR_PLAYER = "玩家";
        public const string VAR_SELF_CARD = "己方卡牌";
        public const string VAR_OPPO_CARD = "对方卡牌";
        /// <summary>
        /// VAR_RESULT is false unless execute finds a win, so it also covers a tie and a missing
        /// card of the player's own.
        /// </summary>
        public const string VAR_RESULT = "是否胜利";
        /// <summary>
        /// The two candidate arrays are inputs set by doEvent but appear in neither variable list.
        /// The after list holds only what execute produces.
        /// </summary>
        public const string VAR_SELF_CARDS = "己方可选卡牌";
        public const string VAR_OPPO_CARDS = "对方可选卡牌";

        public RevealDuelEventDefine()
        {
            // Before the event runs only the player is declared, because the picks and the result
            // don't exist until execute.
            beforeVariableInfos = new[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER, type = typeof(Player)
                },
            };
            afterVariableInfos = new[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER, type = typeof(Player)
                },
                new EventVariableInfo
                {
                    name = VAR_SELF_CARD, type = typeof(Card)
                },
                new EventVariableInfo
                {
                    name = VAR_OPPO_CARD, type = typeof(Card)
                },
                new EventVariableInfo
                {
                    name = VAR_RESULT, type = typeof(bool)
                }
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar(VAR_PLAYER, arg);
            record.setVar(VAR_SELF_CARDS, arg);
            record.setVar(VAR_OPPO_CARDS, arg);
            record.setCardState(VAR_SELF_CARD, arg);
            record.setCardState(VAR_OPPO_CARD, arg);
            record.setVar(VAR_RESULT, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Player duelPlayer = arg.getVar<Player>(VAR_PLAYER);
            Card[] selfCards = arg.getVar<Card[]>(VAR_SELF_CARDS);
            Card[] oppoCards = arg.getVar<Card[]>(VAR_OPPO_CARDS);
            // Both picks are made before either reveal is awaited, so neither choice can depend on
            // what the other reveal shows.
            Card selfCard = selfCards.random(game);
            Card oppoCard = oppoCards.random(game);
            // The picks are written to the arg before the reveals, so they are already on it while
            // the reveals are awaited.
            arg.setVar(VAR_SELF_CARD, selfCard);
            arg.setVar(VAR_OPPO_CARD, oppoCard);
            // Reveals are awaited one at a time, the player's card first and the opponent's
            // second.
            await THHGame.Reveal(game, selfCard);
            await THHGame.Reveal(game, oppoCard);
            // Worked cases: own cost 3 against 2 is a win; 2 against 2 is a loss because the test
            // is strictly greater; a null own card loses whatever the opponent shows; an own card
            // against a null pick wins through the first branch.
            bool result = false;
            if (selfCard != null && oppoCard == null)
            {
                result = true;
            }
            else if(selfCard != null && selfCard.getCost(game) > oppoCard.getCost(game))
            {
                result = true;
            }
            arg.setVar(VAR_RESULT, result);
            // The log wording depends only on whether the player's own pick exists.
            if (selfCard != null)
            {
                game.logger.log($"{duelPlayer}发动了对决，她揭示了：{selfCard}。她的对手揭示了：{oppoCard}。结果是{result}");
            }
            else
            {
                game.logger.log($"{duelPlayer}揭示了个寂寞，输掉了对决。");
            }
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(arg), localizeStringArgs(arg));
        }

        public static Task<EventArg> doEvent(CardEngine game, Player player, Card[] selfCards, Card[] enemyCards)
        {
            RevealDuelEventDefine define = game.getEventDefine<RevealDuelEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_SELF_CARDS, selfCards);
            arg.setVar(VAR_OPPO_CARDS, enemyCards);
            return game.triggers.doEvent(arg);
        }

        DescribableCard IDescribableEventDefine.getCard(Interfaces.IGame game, EventArg arg, Interfaces.IPlayer viewer)
        {
            // The describing card is the player's master from THHPlayer.getMaster, not either
            // revealed card.
            return THHPlayer.getMaster(arg.getVar<Player>(VAR_PLAYER));
        }

        DescribableCard[] IDescribableEventDefine.getTargets(Interfaces.IGame game, EventArg arg, Interfaces.IPlayer viewer)
        {
            // Either entry can be null when that side's pick was null, so the targets array may
            // hold nulls.
            Card selfCard = arg.getVar<Card>(VAR_SELF_CARD);
            Card oppoCard = arg.getVar<Card>(VAR_OPPO_CARD);
            return new DescribableCard[] {selfCard, oppoCard};
        }

        string IDescribableEventDefine.toString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            return toString(eventArg);
        }

        string IDescribableEventDefine.localizeTemplateString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            return localizeTemplateString(eventArg);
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
            return Translations.EVENT_LOG_ITEM_NAME_FAITHDUEL;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(Interfaces.IGame game, EventArg eventArg)
        {
            return null;
        }

        private string localizeTemplateString(EventArg eventArg)
        {
            // The null card test comes first, so a missing own card picks TEMPLATE_NULL even
            // though the result is also false.
            var card = eventArg.getVar<Card>(VAR_SELF_CARD);
            var result = eventArg.getVar<bool>(VAR_RESULT);
            if (card == null)
            {
                return TEMPLATE_NULL;
            }
            if (result)
            {
                return TEMPLATE_WIN;
            }
            return TEMPLATE_LOSE;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            var player = eventArg.getVar<Player>(VAR_PLAYER);
            var selfCard = eventArg.getVar<Card>(VAR_SELF_CARD);
            var oppoCard = eventArg.getVar<Card>(VAR_OPPO_CARD);
            // The null-conditional calls turn a missing card into a null argument instead of
            // throwing; the player must still be set.
            return new[]
            {
                player.name, selfCard?.getFormatString(), oppoCard?.getFormatString()
            };
        }
    }
}
