/*
 * Discards a card from its owner's hand. doEvent sets the card and its owner on the arg and hands
 * the arg to the trigger system. execute then moves the card from that player's hand pile to the
 * same player's grave. Describing the event gives the player's name and the card's format string.
 */
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// Event definition for discards. The attribute names MoveCardEventDefine as its child event
    /// type.
    /// </summary>
    [EventChildren(typeof(MoveCardEventDefine))] 
    public class DiscardEventDefine: EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        [TranslateMsg("{0}是玩家，{1}是卡牌列表")]
        private const string TEMPLATE= "{0} 丢弃 {1}";

        public const string VAR_CARD = "卡牌";
        public const string VAR_PLAYER = "玩家";
        
        public DiscardEventDefine()
        {
            // The before and after variable lists are identical: player, then card.
            beforeVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                }
            };

            afterVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                }
            };
        }

        /// <summary>
        /// Records the card state and the player.
        /// </summary>
        [System.Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_PLAYER, arg);
        }

        public override Task execute(IEventArg arg)
        {
            var game = arg.game;
            
            
            var player = arg.getVar<Player>(VAR_PLAYER);
            var card = arg.getVar<Card>(VAR_CARD);

            // A missing player or card returns a finished task without canceling the event or
            // moving anything.
            if (player == null || card == null)
            {
                return Task.CompletedTask;
            }

            // The source pile is always the player's hand, taken from the player variable rather
            // than from the card's own pile.
            return THHPile.moveTo(THHPlayer.getHand(player), game, card, THHPlayer.getGrave(player));
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }
        
        public static Task<EventArg> doEvent(CardEngine game, Card card)
        {
            var define = game.getEventDefine<DiscardEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_CARD, card);
            // The player is set to the card's owner.
            arg.setVar(VAR_PLAYER, THHCard.getOwner(card));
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

        /// <summary>
        /// Unlike the other event definitions, this reads the player variable directly instead of
        /// looking up the card's owner.
        /// </summary>
        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg) => eventArg.getVar<Player>(VAR_PLAYER);

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg) => Translations.EVENT_LOG_ITEM_NAME_DISCARD;
        
        /// <summary>
        /// The discard log item takes no arguments.
        /// </summary>
        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg) => null;

        private string localizeTemplateString()
        {
            return TEMPLATE;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            var player = eventArg.getVar<Player>(VAR_PLAYER);
            var card = eventArg.getVar<Card>(VAR_CARD);
            // The order matches TEMPLATE: player name, then card. Both values are dereferenced, so
            // both must be non-null here.
            return new object[] { player.name, card.getFormatString() };
        }
    }
}
