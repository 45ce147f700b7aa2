/*
 * Represents a player showing a card definition, with flags saying whether it is hidden from its
 * owner or from the opponent. doEvent stores the definition, player and both flags on an EventArg
 * and sends it through game.triggers. execute only writes a trace log line. The
 * IDescribableEventDefine members expose the definition and player for display and build text from
 * a fixed template. The viewer and game parameters of those members are ignored, so every viewer
 * gets the same description.
 */
using System;
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class RevealCardDefineEventDefine : EventDefine, IDescribableEventDefine
    {
        /// <summary>
        /// Placeholder {0} takes the player's name and {1} takes the card definition's format
        /// string, as built by localizeStringArgs.
        /// </summary>
        [TranslateMsg("{0}是玩家，{1}是卡")] private const string TEMPLATE_VALID = "{0} 展示了 {1}";
        public const string VAR_CARD_DEFINE = "卡牌定义";
        public const string VAR_PLAYER = "玩家";
        /// <summary>
        /// Both flags default to false in doEvent, meaning the reveal is visible to both sides
        /// unless a caller says otherwise.
        /// </summary>
        public const string VAR_INVISIBLE_FOR_SELF = "自己不可见";
        public const string VAR_INVISIBLE_FOR_OPPO = "对手不可见";

        public RevealCardDefineEventDefine()
        {
            beforeVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD_DEFINE, type = typeof(CardDefine) },
                new EventVariableInfo { name = VAR_PLAYER, type = typeof(Player) },
                new EventVariableInfo { name = VAR_INVISIBLE_FOR_SELF, type = typeof(bool) },
                new EventVariableInfo { name = VAR_INVISIBLE_FOR_OPPO, type = typeof(bool) },
            };
            afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD_DEFINE, type = typeof(CardDefine) },
                new EventVariableInfo { name = VAR_PLAYER, type = typeof(Player) },
                new EventVariableInfo { name = VAR_INVISIBLE_FOR_SELF, type = typeof(bool) },
                new EventVariableInfo { name = VAR_INVISIBLE_FOR_OPPO, type = typeof(bool) },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // Each variable is copied into the record by name from the arg, in the same
            // four-variable set the before and after lists declare.
            record.setVar(VAR_CARD_DEFINE, arg);
            record.setVar(VAR_PLAYER, arg);
            record.setVar(VAR_INVISIBLE_FOR_SELF, arg);
            record.setVar(VAR_INVISIBLE_FOR_OPPO, arg);
        }

        public override Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            CardDefine cardDefine = arg.getVar<CardDefine>(VAR_CARD_DEFINE);
            // A null definition is tolerated here and logs a separate message instead of throwing.
            game.logger.logTrace(cardDefine == null ? "什么也没揭示" : $"揭示了{cardDefine.getFormatString()}");
            return Task.CompletedTask;
        }

        public override string toString(EventArg arg)
        {
            // The template has two slots, filled in order by the player-name and card-text array.
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        /// <summary>
        /// The definition may be null; execute and localizeStringArgs both check for that case.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, CardDefine cardDefine, Player player,
            bool invisibleForSelf = false, bool invisibleForOppo = false)
        {
            RevealCardDefineEventDefine eventDefine = game.getEventDefine<RevealCardDefineEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD_DEFINE, cardDefine);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_INVISIBLE_FOR_SELF, invisibleForSelf);
            arg.setVar(VAR_INVISIBLE_FOR_OPPO, invisibleForOppo);
            return game.triggers.doEvent(arg);
        }

        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg arg, IPlayer viewer)
        {
            // Returns the definition itself as the displayed card. This depends on a conversion
            // from CardDefine to DescribableCard.
            return arg.getVar<CardDefine>(VAR_CARD_DEFINE);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg arg, IPlayer viewer)
        {
            // A reveal has no targets, so no target list is offered for display.
            return null;
        }

        string IDescribableEventDefine.toString(IGame game, EventArg arg, IPlayer viewer)
        {
            return toString(arg);
        }

        object[] IDescribableEventDefine.localizeStringArgs(IGame game, EventArg arg, IPlayer viewer)
        {
            return localizeStringArgs(arg);
        }

        string IDescribableEventDefine.localizeTemplateString(IGame game, EventArg arg, IPlayer viewer)
        {
            return localizeTemplateString();
        }

        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg)
        {
            return eventArg.getVar<Player>(VAR_PLAYER);
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            // Uses a shared display-event name template with no arguments, since
            // localizeLogItemNameArgs returns null.
            return Translations.EVENT_LOG_ITEM_NAME_DISPLAY;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg)
        {
            return null;
        }

        private object[] localizeStringArgs(EventArg arg)
        {
            Player player = arg.getVar<Player>(VAR_PLAYER);
            CardDefine cardDefine = arg.getVar<CardDefine>(VAR_CARD_DEFINE);
            // The player is dereferenced directly, but the card text uses ?. instead. A null
            // definition therefore becomes a null argument, which string.Format renders as empty
            // text.
            return new object[] { player.name, cardDefine?.getFormatString() };
        }

        private string localizeTemplateString()
        {
            return TEMPLATE_VALID;
        }
    }
}
