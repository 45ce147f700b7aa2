/*
 * Holds the Chinese source strings for event log text and editor parameter names. Each string is
 * tagged by a TranslateMsg attribute whose first argument describes it for translators and, for
 * most entries, whose second names a shared context. Strings containing {0} or {1} are composite
 * format templates, and the attribute notes say what each slot receives, so callers must pass
 * their arguments in that order.
 */
using MukioI18n;

namespace TouhouHeartstone
{
    public static class Translations
    {
        /// <summary>
        /// The two selection descriptions differ in arity: this one takes the player and then the
        /// option, while the NOT_SHOW variant takes only the player and does not name the option.
        /// Neither of them carries a context argument.
        /// </summary>
        [TranslateMsg("游戏事件日志项描述，{0}是玩家，{1}是选项")]
        public const string EVENT_LOG_DESC_TEMPLATE_SELECT = "{0} 选择了 {1}";
        [TranslateMsg("游戏事件日志项描述，{0}是玩家")]
        public const string EVENT_LOG_DESC_TEMPLATE_SELECT_NOT_SHOW = "{0} 进行了选择";

        /// <summary>
        /// Context constants carry no attribute themselves; each one is passed as the second
        /// TranslateMsg argument of the entries that follow it, so changing its text changes the
        /// context of every entry in that group.
        /// </summary>
        public const string CONTEXT_GAME_LOG_NAME = "游戏日志名";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SELECT_CARD = "选择";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SET_GEM = "灵力变化";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_ATTACK = "攻击";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DEATH = "死亡";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_PLAY = "使用";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_FAITHDUEL = "信仰对决";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_REVIVE = "复活";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_FATIGUE = "疲劳";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_EQUIP = "装备";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SUMMON = "召唤";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DRAW = "抽牌";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_MILL = "爆牌";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_REVEAL = "揭示";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DISPLAY = "展示";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SEAL = "封印";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SHACKLE = "禁锢";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_TRAP = "陷阱";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_MISSION = "委托";
        [TranslateMsg("游戏事件日志项名称", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DISCARD = "弃牌";
        /// <summary>
        /// The three number templates put only a sign or arrow before the value: with composite
        /// formatting, a loss of 3 life renders as -3, armor now at 5 as =&gt;5, and 2 life healed
        /// as +2.
        /// </summary>
        [TranslateMsg("游戏事件日志项名称-伤害事件（{0}为失去的生命值）", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DAMAGE = "-{0}";
        [TranslateMsg("游戏事件日志项名称-护甲值更改事件（{0}为当前护甲值）", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_ARMOR = "=>{0}";
        [TranslateMsg("游戏事件日志项名称-治疗事件（{0}为获得的生命值）", CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_HEAL = "+{0}";

        /// <summary>
        /// A second context group, used for the parameter names shown in the node editor.
        /// </summary>
        public const string CONTEXT_NODE_PARAM_NAME = "节点参数名称";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_ENABLE_ACTION = "生效动作";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_DISABLE_ACTION = "失效动作";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TRIGGER_CONDITION = "触发条件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_AFFECT_CONDITION = "生效条件";
        /// <summary>
        /// TARGET_CONDITION and TARGET_CARD_NUMBER both take a target number in {0}; for target 2
        /// they give 目标2条件 and 目标卡牌2.
        /// </summary>
        [TranslateMsg("编辑器/参数名称（{0}为目标的号码）", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_CONDITION = "目标{0}条件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_PLAYER = "玩家";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_CARD = "卡牌";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_BUFF_DEFINE = "增益定义";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_CARD = "目标卡牌";
        [TranslateMsg("编辑器/参数名称，{0}为目标号码", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_CARD_NUMBER = "目标卡牌{0}";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_BUFF = "目标增益";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TAG_LIST = "标签列表";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_PRIORITY = "优先级";
        /// <summary>
        /// ACTIVE_PILES and AFFECT_PILES are two separate parameter names, and each has its own
        /// translation entry.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_ACTIVE_PILES = "生效区域";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_AFFECT_PILES = "作用区域";
    }
}
