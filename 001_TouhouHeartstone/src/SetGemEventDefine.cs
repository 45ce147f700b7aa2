/*
 * Sets a player's gem count through the event system and describes the change for logs and UI.
 * doEvent stores the player, the player's current gem count and the requested value, then passes
 * the argument to the trigger system. execute clamps the requested value to the range 0 to 10 and
 * writes the clamped value back into the argument. It then sets the player's GEM property and logs
 * the change. The message path and toString share one template and one argument list, and the card
 * and target hooks for the pile UI return null.
 */
using MukioI18n;
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class SetGemEventDefine : EventDefine, IDescribableEventDefine
    {
        [TranslateMsg("{0}是玩家名称，{1}是灵力值")] private const string TEMPLATE = "{0}的灵力值变为{1}";

        public const string VAR_PLAYER = "玩家";
        public const string VAR_BEFORE_VALUE = "原值";  //  修改之前的属性值。
        public const string VAR_VALUE = "值";   //  这是将修改为的目标属性值，是对“设置灵力值”事件的设定值而不是修改后的最终灵力值。

        public SetGemEventDefine()
        {
            // Declares the same three typed variables for both the before phase and the after
            // phase of the event.
            beforeVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo { name = VAR_PLAYER,  type = typeof(Player) },
                new EventVariableInfo { name = VAR_BEFORE_VALUE, type = typeof(int) },
                new EventVariableInfo { name = VAR_VALUE, type = typeof(int) }
            };
            afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo { name = VAR_PLAYER,  type = typeof(Player) },
                new EventVariableInfo { name = VAR_BEFORE_VALUE, type = typeof(int) },
                new EventVariableInfo { name = VAR_VALUE, type = typeof(int) }
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // Stores only the player and the value; the old value is not recorded.
            record.setVar(VAR_PLAYER, arg);
            record.setVar(VAR_VALUE, arg);
        }

        public override Task execute(Interfaces.IEventArg arg)
        {
            var engine=arg.game;
            // For example, a request of 12 becomes 10, a request of -3 becomes 0, and a value
            // already in range passes through unchanged.
            int value = arg.getVar<int>(VAR_VALUE);

            Player player = arg.getVar<Player>(VAR_PLAYER);

            value = Math.Clamp(value, 0, 10);
            // Writing the clamped value back means later readers of VAR_VALUE, such as
            // localizeStringArgs, see the amount actually applied rather than the amount
            // requested.
            arg.setVar(VAR_VALUE,value);
            player.setProp(engine, PLAYER.GEM, value);
            // The trace formats the Player object itself, whereas the message path formats
            // player.name.
            engine.logger.logTrace(string.Format(TEMPLATE, player, value));
            return Task.CompletedTask;
        }

        public override string toString(EventArg arg) => string.Format(localizeTemplateString(), localizeStringArgs(arg));

        public static Task<EventArg> doEvent(CardEngine game, Player player, int value)
        {
            var eventDefine = game.getEventDefine<SetGemEventDefine>();
            var eventArg = new EventArg(game, eventDefine);

            eventArg.setVar(VAR_PLAYER, player);
            // Read before dispatch, so this holds the gem count as it was before this change.
            eventArg.setVar(VAR_BEFORE_VALUE, THHPlayer.getGem(player));
            eventArg.setVar(VAR_VALUE, value);

            return game.triggers.doEvent(eventArg);
        }

        #region IDescribableEventDefine接口实现
        // 服务于牌堆UI
        DescribableCard IDescribableEventDefine.getCard(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => null;

        // 服务于牌堆UI
        DescribableCard[] IDescribableEventDefine.getTargets(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => null;

        // 服务于计时器日志
        string IDescribableEventDefine.toString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => toString(eventArg);

        // 服务于消息
        string IDescribableEventDefine.localizeTemplateString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => localizeTemplateString();

        // 服务于消息
        object[] IDescribableEventDefine.localizeStringArgs(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => localizeStringArgs(eventArg);

        // 服务于日志
        Player IDescribableEventDefine.getPlayer(Interfaces.IGame game, EventArg eventArg) => eventArg.getVar<Player>(VAR_PLAYER);

        // 服务于游戏事件日志
        string IDescribableEventDefine.localizeLogItemNameTemplate(Interfaces.IGame game, EventArg eventArg) => Translations.EVENT_LOG_ITEM_NAME_SET_GEM;

        // 服务于游戏事件日志
        object[] IDescribableEventDefine.localizeLogItemNameArgs(Interfaces.IGame game, EventArg eventArg) => null;
        #endregion

        private string localizeTemplateString() => TEMPLATE;

        /// <summary>
        /// Returns the player name and the current VAR_VALUE; after execute has run, that value is
        /// the clamped one.
        /// </summary>
        private object[] localizeStringArgs(EventArg eventArg)
        {
            var player = eventArg.getVar<Player>(VAR_PLAYER);
            var value = eventArg.getVar<int>(VAR_VALUE);

            return new object[] { player.name, value };
        }
    }
}
