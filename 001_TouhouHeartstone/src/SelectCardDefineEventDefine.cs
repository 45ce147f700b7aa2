/*
 * Lets a player choose one card definition (CardDefine), following the same steps as
 * SelectCardEventDefine. doEvent stores the player, the option array, a count, a title and a show
 * flag. execute drops null options, narrows the rest to count random entries when count is
 * positive, awaits THHGame.askSelect and stores the chosen define as the after variable. The show
 * flag affects only which log template describes the result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class SelectCardDefineEventDefine : EventDefine, IDescribableEventDefine
    {
        public const string VAR_PLAYER = "玩家";
        public const string VAR_CHOSEN_CARD = "所选卡牌";
        public const string VAR_OPTIONS = "选项";
        /// <summary>
        /// VAR_CARD_SEEN, VAR_COUNT and VAR_TITLE are set by doEvent and recorded, but they are in
        /// neither variable list.
        /// </summary>
        public const string VAR_CARD_SEEN = "明牌";
        public const string VAR_COUNT = "选项数量";
        public const string VAR_TITLE = "标题";

        public SelectCardDefineEventDefine()
        {
            beforeVariableInfos = new[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER, type = typeof(Player)
                },
                new EventVariableInfo
                {
                    name = VAR_OPTIONS, type = typeof(CardDefine[])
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
                    name = VAR_OPTIONS, type = typeof(CardDefine[])
                },
                new EventVariableInfo
                {
                    name = VAR_CHOSEN_CARD, type = typeof(CardDefine)
                }
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar(VAR_PLAYER, arg);
            record.setCardStates(VAR_OPTIONS, arg);
            record.setCardState(VAR_CHOSEN_CARD, arg);
            record.setVar(VAR_CARD_SEEN, arg);
            record.setVar(VAR_COUNT, arg);
            record.setVar(VAR_TITLE, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Player player = arg.getVar<Player>(VAR_PLAYER);
            var defines = arg.getVar<CardDefine[]>(VAR_OPTIONS);
            int count = arg.getVar<int>(VAR_COUNT);
            string title = arg.getVar<string>(VAR_TITLE);
            // Where is lazy, so Count() and every later enumeration run the null filter again over
            // the same array.
            var validOptions = defines.Where(c => c != null);
            // When the array is empty or holds only nulls, nothing is asked and VAR_CHOSEN_CARD is
            // never set, so the describe methods see no chosen card.
            if (validOptions.Count() > 0)
            {
                // A count of zero or less skips the narrowing and offers all non-null options.
                // With the default of 3 and six valid defines, three random ones are offered.
                if (count > 0)
                {
                    validOptions = validOptions.randomTake(game, count);
                }
                game.logger.logTrace($"{player}从{string.Join("，", validOptions)}中选择一张");
                // count is passed to askSelect as well as used for the narrowing above.
                CardDefine selected = await THHGame.askSelect(game, player, validOptions, count, title);
                arg.setVar(VAR_CHOSEN_CARD, selected);
            }
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(arg), localizeStringArgs(arg));
        }

        /// <summary>
        /// The defaults are three offered options, no title, and the hidden log template, since
        /// isShow is false.
        /// </summary>
        public static Task<EventArg> doEvent(
            CardEngine game,
            Player player,
            CardDefine[] options,
            int count = 3,
            string title = null,
            bool isShow = false
        )
        {
            SelectCardDefineEventDefine define = game.getEventDefine<SelectCardDefineEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_OPTIONS, options);
            arg.setVar(VAR_COUNT, count);
            arg.setVar(VAR_TITLE, title);
            arg.setVar(VAR_CARD_SEEN, isShow);
            return game.triggers.doEvent(arg);
        }

        DescribableCard IDescribableEventDefine.getCard(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            // Returns no chosen define before execute has run or when nothing was offered.
            return eventArg.getVar<CardDefine>(VAR_CHOSEN_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            return null;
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
            return Translations.EVENT_LOG_ITEM_NAME_SELECT_CARD;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(Interfaces.IGame game, EventArg eventArg)
        {
            return null;
        }

        private string localizeTemplateString(EventArg eventArg)
        {
            // The isShow value that doEvent stored decides whether the log uses the revealing
            // template or the hidden one.
            if (eventArg.getVar<bool>(VAR_CARD_SEEN))
            {
                return Translations.EVENT_LOG_DESC_TEMPLATE_SELECT;
            }
            return Translations.EVENT_LOG_DESC_TEMPLATE_SELECT_NOT_SHOW;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            var player = eventArg.getVar<Player>(VAR_PLAYER);
            var card = eventArg.getVar<CardDefine>(VAR_CHOSEN_CARD);
            // card?. turns a missing choice into a null argument; player must be set or .name
            // throws.
            return new[]
            {
                player.name, card?.getFormatString()
            };
        }
    }
}
