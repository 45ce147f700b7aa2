/*
 * Announces that a player revealed a card, or revealed nothing when the card is null. The event
 * changes no game state, and execute only writes a trace log line. doEvent sets the player, the
 * card and an animation flag before passing the argument to game.triggers.doEvent. The
 * IDescribableEventDefine members build text from one of two templates, chosen by whether a card
 * is present, and they ignore the viewer. As a result, every viewer sees the same card and the
 * same description.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using MessagePack;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using TouhouCardEngine.Shared.Library;
using MukioI18n;

namespace TouhouHeartstone
{
    public class RevealEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        /// <summary>
        /// The TranslateMsg attribute describes the placeholders. In the template, {0} receives the
        /// player's name and {1} receives the card's formatted string, both produced by
        /// localizeStringArgs.
        /// </summary>
        [TranslateMsg("{0}是玩家，{1}是卡")]
        private const string TEMPLATE_VALID = "{0} 揭示了 {1}";
        /// <summary>
        /// This template has only the {0} player placeholder and is used when the card variable is
        /// null.
        /// </summary>
        [TranslateMsg("{0}是玩家")]
        private const string TEMPLATE_INVALID = "{0} 揭示了个寂寞";

        /// <summary>
        /// VAR_ANIMATE is set by doEvent and recorded, but it is not listed in either variable-info
        /// array.
        /// </summary>
        public const string VAR_ANIMATE = "播放动画";
        public const string VAR_CARD = "卡牌";
        public const string VAR_PLAYER = "玩家";

        public RevealEventDefine() : base()
        {
            beforeVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
                new EventVariableInfo
                {
                    name= VAR_CARD,
                    type = typeof(Card)
                },
            };
            afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
                new EventVariableInfo
                {
                    name= VAR_CARD,
                    type = typeof(Card)
                },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar(VAR_PLAYER, arg);
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_ANIMATE, arg);
        }


        /// <summary>
        /// The method is synchronous and returns a completed task, so awaiting it never yields.
        /// </summary>
        public override Task execute(IEventArg arg)
        {
            var game = arg.game;
            var card = arg.getVar<Card>(VAR_CARD);
            game.logger.logTrace(card != null ? "揭示了" + card.getFormatString() : "什么也没揭示");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Example: when the card is null, TEMPLATE_INVALID is chosen and the argument array is
        /// [name, null]. string.Format fills {0} and ignores the unused second argument.
        /// </summary>
        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(arg), localizeStringArgs(arg));
        }

        public static Task<EventArg> doEvent(CardEngine game, Player player, Card card, bool animate)
        {
            var define = game.getEventDefine<RevealEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_ANIMATE, animate);
            return game.triggers.doEvent(arg);
        }

        /// <summary>
        /// The viewer parameter is not used, so the same revealed card is returned for every
        /// viewer.
        /// </summary>
        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        /// <summary>
        /// A reveal has no targets, so null is returned rather than an empty array.
        /// </summary>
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
            return localizeTemplateString(eventArg);
        }

        object[] IDescribableEventDefine.localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return localizeStringArgs(eventArg);
        }

        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg)
        {
            return eventArg.getVar<Player>(VAR_PLAYER);
        }

        /// <summary>
        /// The log item name is a fixed translation key. localizeLogItemNameArgs returns null
        /// because this key takes no arguments.
        /// </summary>
        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            return Translations.EVENT_LOG_ITEM_NAME_REVEAL;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg)
        {
            return null;
        }

        /// <summary>
        /// The choice depends only on whether the card is null, which keeps it consistent with the
        /// null-conditional card string in localizeStringArgs.
        /// </summary>
        private string localizeTemplateString(EventArg eventArg)
        {
            if (eventArg.getVar<Card>(VAR_CARD) != null)
                return TEMPLATE_VALID;
            else
                return TEMPLATE_INVALID;
        }

        /// <summary>
        /// The order of this array must match the placeholders: player name first, then the card
        /// string.
        /// </summary>
        private object[] localizeStringArgs(EventArg eventArg)
        {
            var player = eventArg.getVar<Player>(VAR_PLAYER);
            var card = eventArg.getVar<Card>(VAR_CARD);
            return new object[]
            {
                player.name,
                card?.getFormatString()
            };
        }
    }
}
