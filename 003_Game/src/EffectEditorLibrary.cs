/*
 * Declares, as one part of the static partial class EffectEditorLibrary, the constant strings the
 * effect editor uses as node names, a node category name and node parameter labels. Each of these
 * display constants is tagged with TranslateMsg, so it carries a context note next to its Chinese
 * source text. A few untagged constants act as identifiers instead. These are the name of the
 * scope variable that holds loop state, its three integer states, and the string keys that
 * event-record, event-variable and event-cast nodes look their parameters up by. There are no
 * methods and no mutable state, only compile-time constants that other code reads by name.
 */
using static Game.EffectEditorLibrary;
using TouhouCardEngine;
using MukioI18n;
using static MukioI18n.I18nUtil;
using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouHeartstone;
using System.Collections.Generic;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;
using TouhouCardEngine.Histories;
using ANP = TouhouCardEngine.ActionNodeParamAttribute;
using static TouhouCardEngine.FlowEditorLibrary;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// 循环状态，在动作图编辑器中制作对于循环动作中停止/继续时的效果时可以用这个常量
        /// </summary>
        public const string SCOPE_VARIABLE_LOOP_STATE = "BUILTIN_VARIABLE_LOOP_STATE";
        /// <summary>
        /// 正在进行循环动作时，SCOPE_VARIABLE_LOOP_STATE的值。
        /// </summary>
        public const int SCOPE_LOOP_STATE_LOOPING = 1;
        /// <summary>
        /// 在循环动作中调用了停止动作时，SCOPE_VARIABLE_LOOP_STATE的值。
        /// </summary>
        public const int SCOPE_LOOP_STATE_BROKEN = 2;
        /// <summary>
        /// 在循环动作中调用了继续动作时，SCOPE_VARIABLE_LOOP_STATE的值。
        /// </summary>
        public const int SCOPE_STATE_CONTINUED = 3;

        /// <summary>
        /// Node label for a random integer between X and Y. The TranslateMsg note says 随机数 (random
        /// number), but the value says 随机整数 (random integer). The note only describes the entry,
        /// while the constant's value is the label text itself, so edit the value to change what
        /// the node shows.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之X到Y之间的随机数")]
        public const string EDITOR_NODE_NAME_GET_RANDOM_INT = "X到Y之间的随机整数";
        /// <summary>
        /// Has no access modifier, so it is private: only code inside EffectEditorLibrary's partial
        /// declarations can name it. Adding public would expose it to every caller that can see the
        /// class.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之重复动作直到动作")]
        const string EDITOR_NODE_NAME_DO_UNTIL_ACTION = "重复动作直到";
        /// <summary>
        /// Node names pass only a context note to TranslateMsg. Most parameter labels below also
        /// pass 节点参数名称 (node parameter name) as a second argument, which marks them as a separate
        /// kind of entry.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_IS_NOT_EXISTS = "是否不存在";
        /// <summary>
        /// Labels for the maximum repeat count and, next, the stop condition of the repeat-until
        /// node. Like that node's name, they are private to the class.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点参数名称之最多重复次数参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MAX_REPEAT_TIME = "最多重复次数";
        [TranslateMsg("动作图编辑器中动作节点参数名称之结束条件参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_STOP_CONDITION = "结束条件";
        /// <summary>
        /// Output label 不存在 (does not exist). Its context note names the is-not-exists node and its
        /// output value. It is public, unlike the repeat labels above.
        /// </summary>
        [TranslateMsg("节点参数-是否不存在/输出值", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_NOT_EXISTS = "不存在";

        /// <summary>
        /// Category name 其他 (Other). It is the only constant here whose context note names a node
        /// category rather than a node or a parameter.
        /// </summary>
        [TranslateMsg("编辑器-节点分类名")]
        public const string EDITOR_CATEGORY_NAME_OTHER = "其他";

        /// <summary>
        /// Labels 整数X and 整数Y (integer X, integer Y). Their X/Y wording matches the random-integer
        /// node name at the top of the list.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_GET_INT_X = "整数X";
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_GET_INT_Y = "整数Y";
        /// <summary>
        /// 成立值 and 否则值 (value when true, otherwise value) label the two branches of a
        /// choose-by-condition node, whose name is declared a few constants below.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TRUE_VALUE = "成立值";
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ELSE_VALUE = "否则值";

        /// <summary>
        /// Names for the nodes that set and get a temporary variable. These and the following
        /// flow-control names are private.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_SET_TEMP_VARIABLE = "设置临时变量";
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_TEMP_VARIABLE = "获取临时变量";
        /// <summary>
        /// 停止重复动作 and 跳过重复动作 (stop repeating, skip repeating). The integer loop states at the top
        /// of the class are separate constants, so changing this label text leaves those state
        /// values untouched.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_BREAK = "停止重复动作";
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CONTINUE = "跳过重复动作";
        /// <summary>
        /// 根据条件选择值 (choose a value by condition): picks between the true value and the otherwise
        /// value.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CHOOSE_IF = "根据条件选择值";

        /// <summary>
        /// 使玩家获胜 (make player win). This one is public, while the lose and draw names that follow
        /// are private, so only the win label can be read from outside EffectEditorLibrary.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_MAKE_PLAYERS_WIN = "使玩家获胜";

        [TranslateMsg("节点名称")]
        const string EDITOR_NODE_MAKE_PLAYERS_LOSE = "使玩家失败";

        [TranslateMsg("节点名称")]
        const string EDITOR_NODE_MAKE_PLAYERS_DRAW = "使玩家平局";

        /// <summary>
        /// Pile management: create a pile, delete a pile, and move cards from one pile to a target
        /// pile.
        /// </summary>
        [TranslateMsg("节点名称")]
        const string EDITOR_NODE_CREATE_PILE = "创建牌堆";

        [TranslateMsg("节点名称")]
        const string EDITOR_NODE_REMOVE_PILE = "删除牌堆";

        [TranslateMsg("节点名称")]
        const string EDITOR_NODE_MOVE_CARD_FROM_PILE_TO_PILE = "从牌堆将卡牌移动到目标牌堆";
        /// <summary>
        /// 容量 (capacity) label. Its context note ties it to the create-pile node.
        /// </summary>
        [TranslateMsg("节点参数-创建牌堆/容量", "节点参数名称")]
        const string EDITOR_PARAM_CAPACITY = "容量";
        /// <summary>
        /// 成功删除 (removed successfully) output label, with a context note naming the delete-pile
        /// node.
        /// </summary>
        [TranslateMsg("节点参数-删除牌堆/成功删除", "节点参数名称")]
        const string EDITOR_PARAM_NAME_PILE_REMOVED = "成功删除";
        /// <summary>
        /// The target-pile and source-pile labels share one identical context note, so only their
        /// values tell the two entries apart.
        /// </summary>
        [TranslateMsg("节点参数-删除牌堆/从牌堆将卡牌移动到目标牌堆", "节点参数名称")]
        const string EDITOR_PARAM_NAME_TO_PILE = "目标牌堆";
        [TranslateMsg("节点参数-删除牌堆/从牌堆将卡牌移动到目标牌堆", "节点参数名称")]
        const string EDITOR_PARAM_NAME_FROM_PILE = "源牌堆";
        /// <summary>
        /// 成功移动 (moved successfully) output label. It carries the same delete-pile context prefix
        /// as the pile labels above it.
        /// </summary>
        [TranslateMsg("节点参数-删除牌堆/成功移动", "节点参数名称")]
        const string EDITOR_PARAM_NAME_CARD_MOVED = "成功移动";

        /// <summary>
        /// Private labels for the game-end event and card-move event parameters.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_GAME_END_EVENT = "游戏结束事件";
        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MOVE_CARD_EVENT = "卡牌移动事件";


        /// <summary>
        /// Two private player lookups: the player whose turn is current, and the player of a given
        /// turn.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_CURRENT_PLAYER = "获取当前回合的玩家";
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_PLAYER_OF_TURN = "获取某个回合的玩家";

        /// <summary>
        /// Armor nodes: add a fixed amount of armor, add armor, and lose armor. All three are
        /// public.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之增加固定数量护甲")]
        public const string EDITOR_NODE_ADD_AMOUNT_OF_ARMOR = "增加固定数量护甲";

        [TranslateMsg("动作图编辑器中动作节点名称之增加护甲")]
        public const string EDITOR_NODE_ADD_ARMOR = "增加护甲";

        [TranslateMsg("动作图编辑器中动作节点名称之失去护甲")]
        public const string EDITOR_NODE_LOSE_ARMOR = "失去护甲";

        /// <summary>
        /// Reads a card's spell damage. By its context note, the 法术牌 (spell card) label further
        /// down names this node's input.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取卡牌法术伤害")]
        public const string EDITOR_NODE_NAME_GET_CARD_SPELL_DAMAGE = "获取卡牌法术伤害";

        /// <summary>
        /// The value reads 获取玩家延迟区 (get player's delay zone), while the identifier says HEAD. Code
        /// reaches the text only through the identifier, so keep both in mind when searching.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家延迟区")]
        public const string EDITOR_NODE_NAME_GET_HEAD = "获取玩家延迟区";

        /// <summary>
        /// Get a player's skill, then reset a skill.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家技能")]
        public const string EDITOR_NODE_NAME_GET_SKILL = "获取玩家技能";

        [TranslateMsg("动作图编辑器中动作节点名称之复原技能")]
        public const string EDITOR_NODE_RESET_SKILL = "复原技能";

        /// <summary>
        /// Item nodes: get a player's items, test whether a player has an item equipped, and
        /// destroy an item.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家道具")]
        public const string EDITOR_NODE_NAME_GET_ITEM = "获取玩家道具";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_PLAYER_HAS_ITEM = "玩家是否装备道具";

        [TranslateMsg("动作图编辑器中动作节点名称之摧毁道具")]
        public const string EDITOR_NODE_DESTROY_ITEM = "摧毁道具";

        /// <summary>
        /// 获取玩家暂存区 (get player's holding zone), referenced in code as WARP.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家暂存区")]
        public const string EDITOR_NODE_NAME_GET_WARP = "获取玩家暂存区";

        /// <summary>
        /// Spirit power (灵力) reads: the current value here, and the cap next.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取当前灵力值")]
        public const string EDITOR_NODE_NAME_GET_GEM = "获取当前灵力值";

        [TranslateMsg("动作图编辑器中动作节点名称之获取灵力上限")]
        public const string EDITOR_NODE_NAME_GET_MAX_GEM = "获取灵力上限";

        /// <summary>
        /// The text is 设置当前灵力值 (set current spirit power), while the identifier reads
        /// ADD_AMOUNT_OF_GEM. The label shown is the value, not the name. EDITOR_NODE_ADD_GEM,
        /// next, carries the text for adding to the current value.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之设置当前灵力值")]
        public const string EDITOR_NODE_ADD_AMOUNT_OF_GEM = "设置当前灵力值";

        [TranslateMsg("动作图编辑器中动作节点名称之增加当前灵力值")]
        public const string EDITOR_NODE_ADD_GEM = "增加当前灵力值";

        /// <summary>
        /// Set and add variants for the spirit-power cap, mirroring the current-value pair above.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之设置灵力上限")]
        public const string EDITOR_NODE_SET_MAX_GEM = "设置灵力上限";

        [TranslateMsg("动作图编辑器中动作节点名称之增加灵力上限")]
        public const string EDITOR_NODE_ADD_MAX_GEM = "增加灵力上限";

        /// <summary>
        /// 信仰对决 (faith duel). Its labels are the FAITH_DUEL_EVENT and FAITHDUEL_ constants further
        /// down.
        /// </summary>
        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_FAITHDUEL = "信仰对决";

        /// <summary>
        /// Obsolete labels end in （过时） written with full-width parentheses. The suffix is part of
        /// the value, so an obsolete node and its current counterpart show different names.
        /// </summary>
        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_NAME_GET_PILE_OBSOLETE = "获取牌堆（过时）";

        /// <summary>
        /// A player's current turn count, and whether a player moved first.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_PLAYER_TURN_COUNT = "获取玩家的当前回合数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_IS_OFFENSIVE_PLAYER = "玩家是否是先手";

        /// <summary>
        /// Returns every player. Public like its neighbours.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_ALL_PLAYERS = "获取所有玩家";

        /// <summary>
        /// Fatigue stack nodes: get, set and add stacks, and take fatigue damage. The FATIGUE_COUNT
        /// and FATIGUE_EVENT labels below use the same 疲劳 wording.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_FATIGUE = "获取疲劳层数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_SET_FATIGUE = "设置疲劳层数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_ADD_FATIGUE = "增加疲劳层数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_TAKE_FATIGUE_DAMAGE = "受到疲劳伤害";

        /// <summary>
        /// 目标名 (target name). The context note appends the English word TargetName after the
        /// Chinese description.
        /// </summary>
        [TranslateMsg("节点参数 TargetName", "节点参数名称")]
        public const string EDITOR_PARAM_TARGET_NAME = "目标名";

        [TranslateMsg("节点参数-获取法术伤害/输入", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SPELL_CARD = "法术牌";

        /// <summary>
        /// Event parameter labels for setting spirit power, setting the spirit-power cap, the faith
        /// duel, and fatigue, followed by the fatigue stack count.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SET_GEM_EVENT = "设置灵力值事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SET_MAX_GEM_EVENT = "设置最大灵力值事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITH_DUEL_EVENT = "信仰对决事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FATIGUE_EVENT = "疲劳事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FATIGUE_COUNT = "疲劳层数";

        /// <summary>
        /// Faith-duel labels: whether the duel was won, the filter condition, the filtered card,
        /// and the own and opposing cards.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_WIN = "是否胜利";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_FILTER = "筛选条件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_FILTER_CARD = "筛选卡牌";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_SELF_CARD = "己方卡牌";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_OPPONENT_CARD = "对方卡牌";

        /// <summary>
        /// The obsolete and current pile-check names differ only by the （过时） suffix. Both are
        /// private.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CHECK_CARD_PILE_OBSOLETE = "卡牌所在牌堆判断（过时）";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CHECK_CARD_PILE = "卡牌所在牌堆判断";

        /// <summary>
        /// Get a pile's name and the player who owns a pile. EDITOR_PARAM_PILE_NAME below supplies
        /// the 牌堆名 (pile name) label.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_PILE_NAME = "获取牌堆名";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_OWNER_OF_PILE = "获取牌堆所属玩家";

        /// <summary>
        /// These two context notes end with an English word (PileName, IsChanged) after the Chinese
        /// text.
        /// </summary>
        [TranslateMsg("编辑器-参数名称 PileName", "节点参数名称")] 
        const string EDITOR_PARAM_PILE_NAME = "牌堆名";

        [TranslateMsg("编辑器-参数名称 IsChanged", "节点参数名称")]
        const string EDITOR_PARAM_NAME_IS_CHANGED = "是否已改变";

        /// <summary>
        /// Buff (增益) nodes: read a buff property, get one buff's definition, list every buff on a
        /// card, and set or test a buff property's visibility.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_BUFF_PROP = "获取增益属性";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_DEFINE_OF_BUFF = "获取单个增益的定义";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_ALL_BUFFS_ON_CARD = "获取卡牌上的所有增益";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_SET_BUFF_PROP_VISIBILITY = "设置增益属性可见性";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_IS_BUFF_PROP_VISIBLE_TO = "增益属性是否可见";

        /// <summary>
        /// Private event labels. The MASS_ variants name group events: mass add-buff, enter-field,
        /// return-to-hand, shuffle-into-deck, move-to-delay-zone and move-card.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_REMOVE_BUFF_EVENT = "移除增益事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_ENTER_FIELD_EVENT = "入场事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MASS_ADD_BUFF_EVENT = "群体添加增益事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MASS_ENTER_FIELD_EVENT = "群体入场事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MASS_RETURN_HAND_EVENT = "群体进入手牌事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MASS_SHUFFLE_TO_DECK_EVENT = "群体洗入牌库事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MASS_MOVE_TO_HEAD_EVENT = "群体置入延迟区事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_MASS_MOVE_CARD_EVENT = "群体移动卡牌事件";

        /// <summary>
        /// 可见 (visible) flag label, placed among the buff visibility events.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_VISIBLE = "可见";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_BUFF_PROP_CHANGED_EVENT = "增益属性更改事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_BUFF_PROP_VISIBILITY_CHANGED_EVENT = "增益属性可见性更改事件";

        /// <summary>
        /// Card-move nodes, one for each destination: deck, hand, field, item slot, delay zone,
        /// graveyard and holding zone. All seven are public.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_DECK = "卡牌洗入牌库";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_HAND = "卡牌移回手牌";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_FIELD = "卡牌置入战场";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_ITEM = "卡牌装备到道具栏";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_HEAD = "卡牌置入延迟区";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_GRAVE = "卡牌置入墓地";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_WARP = "卡牌移动到暂存区";

        /// <summary>
        /// 装备事件 (equip event) label, public.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EQUIP_EVENT = "装备事件";

        /// <summary>
        /// Create a token card and then put it in the item slot, the delay zone, or a pile. All
        /// three are private.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_EQUIP_TO_ITEM = "创建衍生卡并装备到道具栏";
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_TO_HEAD = "创建衍生卡并置入延迟区";
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_TO_PILE = "创建衍生卡并置入牌堆";

        /// <summary>
        /// Keyword check on a card, then read its current life.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之卡牌关键词判断")]
        public const string EDITOR_NODE_IS_KEYWORDS = "卡牌关键词判断";

        [TranslateMsg("动作图编辑器中动作节点名称之获取当前生命值")]
        public const string EDITOR_NODE_NAME_GET_CURRENT_LIFE = "获取当前生命值";

        /// <summary>
        /// Reset a card, force an attack on a target, and grant one extra attack this turn.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之重置卡牌")]
        public const string EDITOR_NODE_RESET_CARD = "重置卡牌";

        [TranslateMsg("动作图编辑器中动作节点名称之强制攻击目标")]
        public const string EDITOR_NODE_FORCE_ATTACK = "强制攻击目标";

        [TranslateMsg("动作图编辑器中动作节点名称之本回合攻击次数增加一次")]
        public const string EDITOR_NODE_EXTRA_ATTACK = "本回合攻击次数增加一次";

        /// <summary>
        /// Valid use targets and valid attack targets. These context notes use an underscore after
        /// 编辑器/卡牌 instead of a hyphen.
        /// </summary>
        [TranslateMsg("编辑器/卡牌_获取合法卡牌使用目标")]
        public const string EDITOR_NODE_GET_CARD_TARGETS = "获取合法卡牌使用目标";

        [TranslateMsg("编辑器/卡牌_获取合法攻击目标")]
        public const string EDITOR_NODE_GET_ATTACK_TARGETS = "获取合法攻击目标";

        /// <summary>
        /// Reveal a card, take control of it, and the charge (蓄力) nodes: test whether charged, then
        /// get and set the charge level.
        /// </summary>
        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_REVEAL = "揭示卡牌";

        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_TAKE_CONTRL = "获得控制权";

        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_IS_CHARGED = "是否已蓄力";

        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_GET_CHARGED_LEVEL = "获取蓄力层数";

        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_SET_CHARGED_LEVEL = "设置蓄力层数";

        /// <summary>
        /// 强制更新游戏状态 (force game state update), private.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_UPDATE_CARDS_STATE = "强制更新游戏状态";

        /// <summary>
        /// 是否濒死 (is dying). By their context notes, the CHECK_HEALTH_ZERO and CHECK_DESTROYED
        /// labels below are this node's constant inputs, and IS_DEAD is its return value.
        /// </summary>
        [TranslateMsg("节点名称")]
        const string EDITOR_NODE_NAME_IS_DEAD = "是否濒死";

        [TranslateMsg("动作图编辑器中动作节点名称之获取护甲值")]
        public const string EDITOR_NODE_NAME_GET_ARMOR = "获取护甲值";

        [TranslateMsg("动作图编辑器中动作节点名称之获取相邻卡牌")]
        public const string EDITOR_NODE_NAME_GET_NEARBY_CARD = "获取相邻卡牌";

        /// <summary>
        /// Private card property nodes: get, set, and get the property name, followed by seal and
        /// clone.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_CARD_PROPERTY = "获取卡牌属性";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_SET_CARD_PROPERTY = "设置卡牌属性";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_CARD_PROPERTY_NAME = "获取卡牌属性名";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_SEAL = "封印";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_CLONE_CARD = "复制卡牌";

        /// <summary>
        /// Visibility of a card's properties and of the card itself: one node sets each, another
        /// tests it.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_SET_CARD_PROP_VISIBILITY = "设置卡牌属性可见性";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_IS_CARD_PROP_VISIBLE_TO = "卡牌属性是否可见";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_SET_CARD_VISIBILITY = "设置卡牌可见性";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_IS_CARD_VISIBLE_TO = "卡牌是否可见";

        /// <summary>
        /// Card tags: list them, or test whether a card has a given tag.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_TAG_LIST = "获取卡牌标签列表";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_HAS_TAG = "卡牌拥有标签";

        /// <summary>
        /// The text contains the characters &lt;=, reading 检查生命值&lt;=0 (check life &lt;= 0). The
        /// comparison is part of the label, not an operator.
        /// </summary>
        [TranslateMsg("是否濒死节点-常量", "节点参数名称")]
        const string EDITOR_PARAM_NAME_CHECK_HEALTH_ZERO = "检查生命值<=0";

        [TranslateMsg("是否濒死节点-常量", "节点参数名称")]
        const string EDITOR_PARAM_NAME_CHECK_DESTROYED = "检查待摧毁";

        [TranslateMsg("是否濒死节点-返回值", "节点参数名称")]
        const string EDITOR_PARAM_NAME_IS_DEAD = "濒死";

        /// <summary>
        /// 发动攻击的卡牌 (the attacking card). Public, and worded to go with the force-attack node.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FORCE_ATTACKER = "发动攻击的卡牌";

        /// <summary>
        /// Charge labels whose context note names the is-charged node: the charged flag, then the
        /// charge level.
        /// </summary>
        [TranslateMsg("编辑器/卡牌-是否已蓄力节点-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IS_CHARGED = "已蓄力";

        [TranslateMsg("编辑器/卡牌-是否已蓄力节点-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CHARGED_LEVEL = "蓄力层数";

        /// <summary>
        /// 合法目标集合 (valid target set), then 已选卡牌 (selected cards).
        /// </summary>
        [TranslateMsg("编辑器节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VALID_TARGETS = "合法目标集合";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SELECTED_CARDS = "已选卡牌";

        /// <summary>
        /// Private event labels: card property change, card define set, being charged, and the two
        /// visibility changes. POSITION is a plain 位置 (position) label between them.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_CARD_PROP_CHANGE_EVENT = "卡牌属性更改事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_SET_CARD_DEFINE_EVENT = "设置卡牌定义事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_BE_CHARGED_EVENT = "蓄力事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_POSITION = "位置";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_CARD_PROP_VISIBILITY_CHANGED_EVENT = "卡牌属性可见性更改事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_CARD_VISIBILITY_CHANGED_EVENT = "卡牌可见性更改事件";

        /// <summary>
        /// Public mass discard, mass heal and mass seal event labels.
        /// </summary>
        [TranslateMsg("编辑器-卡牌-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_DISCARD_EVENT = "群体弃牌事件";

        [TranslateMsg("编辑器-卡牌-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_HEAL_EVENT = "群体治疗事件";

        [TranslateMsg("编辑器-卡牌-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_SEAL_EVENT = "群体封印事件";

        /// <summary>
        /// Damage-category node names. Each obsolete variant repeats its current sibling's text
        /// plus （过时）, so every pair stays distinct.
        /// </summary>
        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE = "造成伤害";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE = "造成伤害或法伤";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_OBSOLETE = "造成伤害或法伤（过时）";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_SPLIT_TO_TARGETS = "造成伤害或法伤并分配给目标";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_SPLIT_TO_TARGETS_OBSOLETE = "造成伤害或法伤并分配给目标（过时）";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_TO_SPECIFIC_NUMBER_OF_TARGETS = "对固定数量的随机目标造成伤害或法伤";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_TO_SPECIFIC_NUMBER_OF_TARGETS_OBSOLETE = "对固定数量的随机目标造成伤害或法伤（过时）";

        /// <summary>
        /// 造成法术伤害 (deal spell damage). Its context uses the action-graph editor wording rather than
        /// the damage-category path used around it.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之造成法术伤害")]
        public const string EDITOR_NODE_NAME_DEAL_SPELL_DAMAGE = "造成法术伤害";

        /// <summary>
        /// The label is the single character +, so its context note, the damage-category path, is
        /// the only description attached to it.
        /// </summary>
        [TranslateMsg("编辑器/伤害分类/节点名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VALUE_COMPENSATION = "+";

        /// <summary>
        /// Damage-source and heal-source labels, both under the same damage-category context note.
        /// </summary>
        [TranslateMsg("编辑器/伤害分类/节点名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_DAMAGE_SOURCE = "伤害源";


        [TranslateMsg("编辑器/伤害分类/节点名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_HEAL_SOURCE = "治疗源";

        /// <summary>
        /// Mass damage and split damage event labels, public.
        /// </summary>
        [TranslateMsg("编辑器-伤害-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_DAMAGE_EVENT = "群体伤害事件";

        [TranslateMsg("编辑器-伤害-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SPLIT_DAMAGE_EVENT = "分配伤害事件";

        /// <summary>
        /// Private event labels for attack, armor change, shackle (禁锢) and reveal.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_ATTACK_EVENT = "攻击事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_SET_ARMOR_EVENT = "护甲改变事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_SHACKLE_EVENT = "禁锢事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        const string EDITOR_PARAM_NAME_REVEAL_EVENT = "揭示事件";

        /// <summary>
        /// 是否为法术伤害 (is spell damage) flag label.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IS_SPELL_DAMAGE = "是否为法术伤害";

        /// <summary>
        /// 获取友方仆从 (get friendly servants).
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_GET_FRIENDLY_SERVANTS = "获取友方仆从";

        /// <summary>
        /// Battlecry (宣言) and deathrattle (遗言) tests and triggers on a card. These are followed by
        /// triggering a spell or skill card's effect, the trap check, and the pile a card is in.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_HAS_BATTLECRY = "卡牌具有宣言";

        [TranslateMsg("动作图编辑器中动作节点名称之触发卡牌宣言")]
        public const string EDITOR_NODE_TRIGGER_BATTLECRY = "触发卡牌宣言";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_HAS_DEATHRATTLE = "卡牌具有遗言";

        [TranslateMsg("动作图编辑器中动作节点名称之触发卡牌遗言")]
        public const string EDITOR_NODE_TRIGGER_DEATHRATTLE = "触发卡牌遗言";

        [TranslateMsg("动作图编辑器中动作节点名称之触发法术或技能卡牌效果")]
        public const string EDITOR_NODE_TRIGGER_SPELL_CARD_EFFECT = "触发法术或技能卡牌效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_IS_TRAP = "卡牌是否是陷阱";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_GET_CARD_PILE = "获取卡牌所在牌堆";

        /// <summary>
        /// Card define (卡牌定义) nodes start here. The type check is private, while the keyword check
        /// below is public.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-卡牌定义类型判断")]
        const string EDITOR_NODE_NAME_IS_CARD_DEFINE_OF_TYPE = "卡牌定义类型判断";
        [TranslateMsg("编辑器-动作节点-卡牌定义关键词判断")]
        public const string EDITOR_NODE_CARD_DEFINE_HAS_KEYWORDS = "卡牌定义关键词判断";

        /// <summary>
        /// Define lookups: the define list for target cards, the define of one card, and
        /// transforming a card into a define.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取目标卡牌的定义")]
        public const string EDITOR_NODE_TARGET_CARD_DEFINE = "获取目标卡牌的定义列表";

        [TranslateMsg("动作图编辑器中动作节点名称之获取单张卡牌的定义")]
        public const string EDITOR_NODE_SPECIFIC_CARD_DEFINE = "获取单张卡牌的定义";

        [TranslateMsg("动作图编辑器中动作节点名称之变形为卡牌定义")]
        public const string EDITOR_NODE_CARD_SET_DEFINE = "变形为卡牌定义";

        /// <summary>
        /// Obsolete and current define-property getters, told apart by the （过时） suffix. Both are
        /// public.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-获取卡牌定义属性（过时）")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_PROP_OBSOLETE = "获取卡牌定义属性（过时）";
        [TranslateMsg("编辑器-动作节点-获取卡牌定义属性")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_PROP = "获取卡牌定义属性";

        /// <summary>
        /// Define stat getters: cost, attack, life, spell damage, hero skill and the character a
        /// define maps to.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-获取卡牌定义花费")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_COST = "获取卡牌定义花费";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义攻击力")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_ATTACK = "获取卡牌定义攻击力";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义生命值")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_LIFE = "获取卡牌定义生命值";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义法术伤害")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_SPELL_DAMAGE = "获取卡牌定义法术伤害";

        [TranslateMsg("编辑器-动作节点-获取英雄牌技能")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_SKILL = "获取英雄牌技能";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义对应角色")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_CHARACTER = "获取卡牌定义对应角色";
    

        /// <summary>
        /// Collectible check. Its 可收藏 (collectible) label passes only one TranslateMsg argument,
        /// unlike most parameter labels here, which add 节点参数名称.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-卡牌是否可收藏")]
        public const string EDITOR_NODE_CARD_DEFINE_COLLECTIBLE = "卡牌是否可收藏";

        [TranslateMsg("编辑器-参数类型-可收藏")]
        public const string EDITOR_NODE_PARAM_NAME_COLLECTIBLE = "可收藏";

        /// <summary>
        /// Battlecry and deathrattle triggers and tests on card defines.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-触发卡牌定义宣言")]
        public const string EDITOR_NODE_TRIGGER_CARD_DEFINE_BATTLECRY = "触发卡牌定义宣言";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_DEFINE_HAS_BATTLECRY = "卡牌定义具有宣言";

        [TranslateMsg("编辑器-动作节点-触发卡牌定义遗言")]
        public const string EDITOR_NODE_TRIGGER_CARD_DEFINE_DEATHRATTLE = "触发卡牌定义遗言";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_DEFINE_HAS_DEATHRATTLE = "卡牌定义具有遗言";

        /// <summary>
        /// Trap check, reveal, clone, set property, and conjoin (拼接) for card defines.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_CARD_DEFINE_IS_TRAP = "卡牌定义是否是陷阱";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_REVEAL_CARD_DEFINE = "展示卡牌定义";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_CLONE_CARD_DEFINE = "复制卡牌定义";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_SET_CARD_DEFINE_PROP = "设置卡牌定义属性";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_CONJOIN_CARD_DEFINES = "拼接卡牌定义";

        /// <summary>
        /// Trigger a spell or skill define's effect, and read a define's tags, valid use targets,
        /// type and card pool.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-触发法术或技能卡牌定义效果")]
        public const string EDITOR_NODE_TRIGGER_SPELL_CARD_DEFINE = "触发法术或技能卡牌定义效果";

        [TranslateMsg("编辑器-节点名称-获取卡牌定义的标签列表")]
        public const string EDITOR_NODE_NAME_GET_CARD_DEFINE_TAG_LIST = "获取卡牌定义的标签列表";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_CARD_DEFINE_TARGETS = "获取卡牌定义的合法使用目标";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_CARD_DEFINE_TYPE = "获取卡牌定义的类型";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_CARD_POOL_OF_CARD_DEFINE = "获取卡牌定义所属卡池";

        /// <summary>
        /// Source card, invisible to self, invisible to opponent, and whether the card is reset.
        /// </summary>
        [TranslateMsg("编辑器-参数名称-源卡牌", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SOURCE_CARD = "源卡牌";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_INVISIBLE_FOR_SELF = "自己不可见";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_INVISIBLE_FOR_OPPONENT = "对手不可见";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CARD_IS_RESET = "是否重置卡牌";

        /// <summary>
        /// Card snapshot (卡牌快照) nodes mirror the card and define reads: the card behind a snapshot,
        /// its define, and type and keyword checks.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_SNAPSHOT_CARD = "获取卡牌快照对应卡牌";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_SNAPSHOT_CARD_DEFINE = "获取卡牌快照卡牌定义";

        /// <summary>
        /// The identifier prefix here is EDITOR_NAME_NODE_, not EDITOR_NODE_NAME_. Search by the
        /// exact name.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NAME_NODE_IS_CARD_SNAPSHOT_TYPE = "卡牌快照类型判断";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_KEYWORDS = "卡牌快照关键词判断";

        /// <summary>
        /// Snapshot property and stat reads: property, cost, attack, max life, current life, owner
        /// and armor.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_PROPERTY = "获取卡牌快照属性";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_COST = "获取卡牌快照花费";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_ATTACK = "获取卡牌快照攻击力";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_MAX_LIFE = "获取卡牌快照最大生命值";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_CURRENT_LIFE = "获取卡牌快照当前生命值";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_OWNER = "获取卡牌快照拥有者";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_ARMOR = "获取卡牌快照护甲值";

        /// <summary>
        /// Snapshot battlecry, deathrattle and trap tests, tag list and tag test.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_BATTLECRY = "卡牌快照具有宣言";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_DEATHRATTLE = "卡牌快照具有遗言";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_IS_TRAP = "卡牌快照是否是陷阱";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_SNAPSHOT_TAG_LIST = "获取卡牌快照标签列表";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_TAG = "卡牌快照拥有标签";

        /// <summary>
        /// Snapshot charge nodes. Their context notes use 编辑器/卡牌快照.
        /// </summary>
        [TranslateMsg("编辑器/卡牌快照-节点名称")]
        public const string EDITOR_NODE_CARD_SNAPSHOT_IS_CHARGED = "卡牌快照是否已蓄力";

        [TranslateMsg("编辑器/卡牌快照-节点名称")]
        public const string EDITOR_NODE_CARD_SNAPSHOT_GET_CHARGED_LEVEL = "获取卡牌快照蓄力层数";

        /// <summary>
        /// Collection nodes: contains, sort, element by index, random element, reverse, distinct,
        /// and for-each.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CONTAINS = "包含";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_ORDER_BY = "排序";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ELEMENT_BY_INDEX = "获取第X个元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_RANDOM_ELEMENT = "获取集合中的随机元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_REVERSE_COLLECTION = "反转集合";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_DISTINCT_COLLECTION = "集合去重";

        /// <summary>
        /// 遍历 (for each). Its context note uses underscores as separators.
        /// </summary>
        [TranslateMsg("编辑器_动作节点_遍历")]
        public const string EDITOR_NODE_NAME_FOREACH = "遍历";

        /// <summary>
        /// 降序 (descending) flag and 排序依据 (sort key) labels.
        /// </summary>
        [TranslateMsg("编辑器_参数名称_降序", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_DESCENDING = "降序";

        [TranslateMsg("编辑器_参数名称_排序依据", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ORDER_KEY = "排序依据";

        /// <summary>
        /// 是否包含元素 (contains element) result label.
        /// </summary>
        [TranslateMsg("编辑器-包含节点-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CONTAINS_ELEMENT = "是否包含元素";

        /// <summary>
        /// Matched and unmatched collection outputs. The unmatched label's context note ends in
        /// just 集合, so its value alone carries the 不匹配 (unmatched) distinction.
        /// </summary>
        [TranslateMsg("动作图编辑器中参数节点名称之匹配的集合", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ARRAY_MATCHED = "匹配的集合";

        [TranslateMsg("动作图编辑器中参数节点名称之集合", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ARRAY_MISMATCHED = "不匹配的集合";

        /// <summary>
        /// 元素位置 (element position) index label.
        /// </summary>
        [TranslateMsg("编辑器_参数名称_元素位置", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_INDEX = "元素位置";

        /// <summary>
        /// 减去的集合 (collection subtracted). The context note names a collection-subtract node.
        /// </summary>
        [TranslateMsg("编辑器-集合相减-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EXCEPTED_COLLECTION = "减去的集合";

        /// <summary>
        /// Aggregate nodes: sum, minimum, maximum and average.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SUM = "求和";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_MIN = "获取最小值";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_MAX = "获取最大值";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_AVERAGE = "获取平均值";

        /// <summary>
        /// The sum output, then the per-element value that takes part in the sum.
        /// </summary>
        [TranslateMsg("编辑器-求和-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SUM = "和";

        [TranslateMsg("编辑器-求和-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VALUE_TO_BE_SUMMED = "参与求和的值";

        /// <summary>
        /// Minimum, maximum and average output labels. The average label shares the maximum node's
        /// context note, so its value is what identifies it.
        /// </summary>
        [TranslateMsg("编辑器-获取最小值-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MIN_VALUE = "最小值";

        [TranslateMsg("编辑器-获取最大值-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MAX_VALUE = "最大值";

        [TranslateMsg("编辑器-获取最大值-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_AVERAGE = "平均值";

        /// <summary>
        /// Combining collections: concatenation, union, intersection and the subset test.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CONCAT = "集合相加";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_UNION = "获取并集";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_INTERSECT = "获取交集";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_IS_SUBSET = "是否是某集合的子集";

        /// <summary>
        /// 相加的集合 (collection being added), then the A and B labels for two-input collection nodes.
        /// </summary>
        [TranslateMsg("编辑器-集合相加-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CONCATING_COLLECTION = "相加的集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_COLLECTION_A = "集合A";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_COLLECTION_B = "集合B";

        /// <summary>
        /// 子集 (subset) input, and 是否是子集 (is subset) result.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SUBSET = "子集";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IS_SUBSET = "是否是子集";

        /// <summary>
        /// Predicate and slicing nodes: all, any, first, last, first X, all but the first X,
        /// take-while, skip-while, and X random elements.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_ALL = "是否所有元素都满足条件";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_ANY = "是否有任意元素满足条件";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_FIRST = "获取第一个元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_LAST = "获取最后一个元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_TAKE = "获取集合内前X个元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SKIP = "获取集合内前X个元素之外的元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_TAKE_WHILE = "获取集合内元素直到条件不成立";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SKIP_WHILE = "条件不成立后获取剩余元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_RANDOM_TAKE = "获取集合内的随机X个元素";

        /// <summary>
        /// 数量X (count X), using the same X as the take, skip and random-take names.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_COUNT_X = "数量X";

        /// <summary>
        /// Projection, shuffle, content equality, index of an element, merging several collections,
        /// and casting a collection's type.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SELECT = "获取集合内所有元素的某项属性";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_RANDOMIZE = "打乱集合内元素顺序";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CONTENT_EQUALS = "集合内容是否相同";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_INDEX_OF_ELEMENT = "获取元素在集合中的位置";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_MERGE = "合并多个集合";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CAST_COLLECTION_TYPE = "转换集合类型";

        /// <summary>
        /// Labels for the selected property, the ignore-order flag, the input and merged
        /// collections, the typed collection, and the type.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SELECTOR = "选择的属性";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IGNORE_ORDER = "忽略顺序";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MANY_COLLECTIONS = "多个集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MERGED_COLLECTION = "合并的集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SPECIFIC_TYPE_COLLECTION = "特定类型的集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TYPE = "类型";

        /// <summary>
        /// Effect labels: an effect, a collection of effects, an effect's tag, its type, and the
        /// define it belongs to.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT = "效果";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_COLLECTION = "效果集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_TAG = "效果标签";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_TYPE = "效果类型";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_BELONGS_TO_CARD_DEFINE = "属于卡牌定义";

        /// <summary>
        /// Effect nodes: the current effect, tag test, property read, and every effect of a card, a
        /// buff or a define.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_THIS_EFFECT = "该效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_EFFECT_HAS_TAG = "效果具有标签";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_EFFECT_PROPERTY = "获取效果属性";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_CARD_EFFECTS = "获取卡牌的所有效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_BUFF_EFFECTS = "获取增益的所有效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_CARD_DEFINE_EFFECTS = "获取卡牌定义的所有效果";

        /// <summary>
        /// Effect type check, valid targets, owning card or buff define, event-effect type check,
        /// and triggering an effect.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CHECK_EFFECT_TYPE = "效果类型判断";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_GET_EFFECT_TARGETS = "获取效果的合法使用目标";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_GET_EFFECT_CARD_DEFINE_OR_BUFF_DEFINE = "获取效果所属卡牌定义或增益定义";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CHECK_EVENT_EFFECT_TYPE = "事件效果类型判断";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_TRIGGER_EFFECT = "发动效果";

        /// <summary>
        /// 发动效果事件 (trigger effect event), then the flag that ignores trigger conditions.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_TRIGGER_EVENT = "发动效果事件";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IGNORE_TRIGGER_CONDITION = "忽略触发条件";

        /// <summary>
        /// A parameter key rather than display text: it has no TranslateMsg, and its value is the
        /// lowercase word record. As a public const, its value is compiled into every caller, so a
        /// change reaches callers only after they rebuild.
        /// </summary>
        public const string EVENT_RECORD_VARIABLE_NODE_EVENT_PARAM_KEY = "record";

        /// <summary>
        /// Event record nodes: get a record variable, cast the record type, and check the record
        /// type.
        /// </summary>
        [TranslateMsg("编辑器/事件记录_获取变量_节点名称")]
        public const string EDITOR_NODE_EVENT_RECORD_GET_VARIABLE = "获取事件记录变量";

        [TranslateMsg("编辑器/事件记录-节点名称")]
        public const string EDITOR_NODE_NAME_CAST_EVENT_RECORD_TYPE = "转换事件记录类型";

        [TranslateMsg("编辑器/事件记录_事件记录类型判断_节点名称")]
        public const string EDITOR_NODE_EVENT_CHECK_EVENT_RECORD_TYPE = "事件记录类型判断";

        /// <summary>
        /// Event records of this game, of this turn, or from X to Y turns back.
        /// </summary>
        [TranslateMsg("编辑器/事件记录_获取本局游戏事件记录_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENT_RECORDS_THIS_GAME = "获取本局游戏事件记录";

        [TranslateMsg("编辑器/事件记录_获取本回合事件记录_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENT_RECORDS_THIS_TURN = "获取本回合事件记录";

        [TranslateMsg("编辑器/事件记录_获取前X-Y回合内的事件记录_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENT_RECORDS_IN_TURNS_BEFORE = "获取前X-Y回合内的事件记录";

        /// <summary>
        /// A card's snapshot at a recorded event.
        /// </summary>
        [TranslateMsg("编辑器/事件记录_获取卡牌在某事件时的快照_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_CARD_SNAPSHOT_OF_CARD_ON_EVENT = "获取卡牌在某事件时的快照";

        /// <summary>
        /// 事件记录集合 (event record collection) label.
        /// </summary>
        [TranslateMsg("编辑器/事件记录_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EVENT_RECORDS = "事件记录集合";

        /// <summary>
        /// Keys for event-variable nodes: the event argument and the variable name. Like record,
        /// they carry no TranslateMsg and serve as identifiers, so any change must be matched by
        /// every place that builds or reads these keys.
        /// </summary>
        public const string EVENT_VARIABLE_NODE_EVENT_PARAM_KEY = "eventArg";
        public const string EVENT_VARIABLE_NODE_EVENT_NAME_PARAM_KEY = "varName";

        /// <summary>
        /// Keys for the cast-event-type node: the type reference and the cast result. Here return
        /// is just string data, not the C# keyword.
        /// </summary>
        public const string EVENT_CAST_EVENT_TYPE_NODE_TYPE_REF_PARAM_KEY = "eventReference";
        public const string EVENT_CAST_EVENT_TYPE_NODE_CAST_EVENT_PARAM_KEY = "return";

        /// <summary>
        /// Labels for the event collection, the turn count and the variable name.
        /// </summary>
        [TranslateMsg("编辑器/事件_事件集合_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EVENTS = "事件集合";

        [TranslateMsg("编辑器/事件_回合数_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TURN_COUNT = "回合数";

        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VARIABLE_NAME = "变量名";

        /// <summary>
        /// Current event, stop the event, and cast the event type.
        /// </summary>
        [TranslateMsg("编辑器/事件_当前事件_节点名称")]
        public const string EDITOR_NODE_EVENT_THIS_EVENT = "当前事件";

        [TranslateMsg("编辑器/事件_阻止事件_节点名称")]
        public const string EDITOR_NODE_EVENT_STOP_EVENT = "阻止事件";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_NAME_CAST_EVENT_TYPE = "转换事件类型";

        /// <summary>
        /// Event changes: attack target and use target, then damage target, source and value, and
        /// heal value. The slash in 伤害/更改受伤卡牌 is part of the display text.
        /// </summary>
        [TranslateMsg("编辑器/事件_更改攻击目标_节点名称")]
        public const string EDITOR_NODE_EVENT_CHANGE_ATTACK_TARGET = "更改攻击目标";

        [TranslateMsg("编辑器/事件_更改使用目标_节点名称")]
        public const string EDITOR_NODE_EVENT_CHANGE_USE_TARGET = "更改使用目标";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_DAMAGE_CHANGE_TARGET = "伤害/更改受伤卡牌";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_DAMAGE_CHANGE_SOURCE = "伤害/更改伤害源";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_DAMAGE_CHANGE_VALUE = "伤害/更改伤害值";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_HEAL_CHANGE_VALUE = "治疗/更改治疗值";

        /// <summary>
        /// 前X回合开始 and 前Y回合结束: the start and end of the X-to-Y turns-back ranges.
        /// </summary>
        [TranslateMsg("编辑器/事件_前X回合开始_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TURN_COUNT_START_BEFORE = "前X回合开始";

        [TranslateMsg("编辑器/事件_前Y回合结束_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TURN_COUNT_END_BEFORE = "前Y回合结束";

        /// <summary>
        /// The obsolete and current turn-count nodes share one context note and differ in value
        /// only by （过时）.
        /// </summary>
        [TranslateMsg("编辑器/事件_获取当前回合数_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_TURN_COUNT_OBSOLETE = "获取当前回合数（过时）";

        [TranslateMsg("编辑器/事件_获取当前回合数_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_TURN_COUNT = "获取当前回合数";

        /// <summary>
        /// Event queries: type check, events of this game, events of this turn, and events from X
        /// to Y turns back.
        /// </summary>
        [TranslateMsg("编辑器/事件_事件类型判断_节点名称")]
        public const string EDITOR_NODE_EVENT_CHECK_EVENT_TYPE = "事件类型判断";

        [TranslateMsg("编辑器/事件_获取本局游戏事件_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENTS_THIS_GAME = "获取本局游戏事件";

        [TranslateMsg("编辑器/事件_获取本回合事件_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENTS_THIS_TURN = "获取本回合事件";

        [TranslateMsg("编辑器/事件_获取前X-Y回合内的事件_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENTS_IN_TURNS_BEFORE = "获取前X-Y回合内的事件";

        /// <summary>
        /// Card snapshots before and after an event, alongside the record-based at-event snapshot
        /// above.
        /// </summary>
        [TranslateMsg("编辑器/事件_获取卡牌在某事件前的快照_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_CARD_SNAPSHOT_OF_CARD_BEFORE_EVENT = "获取卡牌在某事件前的快照";

        [TranslateMsg("编辑器/事件_获取卡牌在某事件后的快照_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_CARD_SNAPSHOT_OF_CARD_AFTER_EVENT = "获取卡牌在某事件后的快照";

        /// <summary>
        /// Get and set how many times an event repeats.
        /// </summary>
        [TranslateMsg("编辑器/节点名称")]
        public const string EDITOR_NODE_GET_EVENT_REPEAT_TIME = "获取事件重复次数";

        [TranslateMsg("编辑器/节点名称")]
        public const string EDITOR_NODE_SET_EVENT_REPEAT_TIME = "设置事件重复次数";

        /// <summary>
        /// Private event-tree nodes: the turn of an event, its parent, its children, its chain, and
        /// the events it raises during or after it happens.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_TURN_OF_EVENT = "获取事件发生的回合";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_PARENT_OF_EVENT = "获取事件的父事件";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_CHILDREN_OF_EVENT = "获取事件的子事件";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_CHAIN_OF_EVENT = "获取事件发生的事件链";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_CHILDREN_OF_EVENT_BEFORE = "获取事件发生时引发的事件";

        [TranslateMsg("编辑器-节点名称")]
        const string EDITOR_NODE_NAME_GET_CHILDREN_OF_EVENT_AFTER = "获取事件发生后引发的事件";

        /// <summary>
        /// Public labels for the parent event, child events and event chain.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_PARENT_EVENT = "父事件";

        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CHILDREN_EVENTS = "子事件";

        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EVENT_CHAIN = "事件链";

        /// <summary>
        /// Map (映射) nodes: create, set, remove, test, get a value, and list keys or values.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CREATE_MAP = "创建映射集合";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SET_MAP = "设置映射";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_REMOVE_MAP = "移除映射";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_HAS_MAP = "是否存在映射";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_MAP_VALUE = "获取映射值";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_MAP_KEYS = "获取映射的所有键";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_MAP_VALUES = "获取映射的所有值";

        /// <summary>
        /// Labels for key-value pairs, the map, and a key.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_KEY_VALUE_PAIRS = "键值对";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MAP = "映射集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_KEY = "键";
    }

    /*
     * Exposes static action methods that the effect graph calls as nodes; their attributes mark each
     * method and parameter for the editor. Flow control works through nested scopes. branchAction and
     * forAction run a ControlInput inside a fresh FlowScope. forAction tags each iteration's scope
     * with a loop state, and breakLoop and continueLoop find that state by walking up parent scopes,
     * then change it and terminate the scope. Actions that produce an event hand their EventArg to the
     * graph by writing the node's "outEvent" output port through setOutParam. Most methods taking a
     * player turn a null player into an empty array, null, false or 0 instead of calling the engine.
     */
    public static partial class EffectEditorLibrary
    {
        // 旧版循环作用域状态接口：ForAction/DoUntilAction 包装每次迭代的 FlowScope，
        // 循环动作检测状态以控制继续或中断。

        private static void setScopeLoopState(FlowScope scope, int state)
        {
            // Loop states used below: 0 means no loop state, 1 a running iteration, 2 a break
            // request and 3 a continue request; the value is stored on the scope itself.
            scope.setScopeVariable(SCOPE_VARIABLE_LOOP_STATE, state);
        }

        private static int getScopeLoopState(FlowScope scope)
        {
            // A missing variable or a non-int value reads as 0, so scopes such as those made by
            // branchAction count as non-loop scopes.
            if (scope.tryGetScopeVariable(SCOPE_VARIABLE_LOOP_STATE, out object varState) && varState is int intState)
                return intState;

            return 0;
        }

        private static void setScopeLooping(FlowScope scope)
        {
            setScopeLoopState(scope, 1);
        }

        private static bool isScopeLooping(FlowScope scope)
        {
            // Only state 1 counts: a scope already marked 2 or 3 is already stopping its
            // iteration, so breakLoop and continueLoop leave it alone.
            return getScopeLoopState(scope) == 1;
        }

        private static void setOutParam(Flow flow, ActionNode node, string name, object value)
        {
            // Async methods cannot take out parameters, so assigning an outEvent argument only
            // changes a local copy; writing the node's named output port is what makes the event
            // visible to downstream nodes.
            flow.setValue(node.getOutputPort<ValueOutput>(name), value);
        }

        [ObsoletedKeyMethod(212004, "其他", "设置临时变量")]
        public static void setTempVariable(
            Flow flow,
            [ActionNodeParam("变量名")] string variableName,
            [ActionNodeParam("值")] object value)
        {
            // A null name is ignored rather than passed to the flow; getTempVariable mirrors this
            // by returning null.
            if (variableName == null)
                return;
            flow.setFlowVariable(variableName, value);
        }

        [ObsoletedKeyMethod(112007, "其他", "获取临时变量")]
        public static object getTempVariable(
            Flow flow,
            [ActionNodeParam("变量名")] string variableName)
        {
            if (variableName == null)
                return null;
            return flow.getFlowVariable(variableName);
        }

        [ObsoletedKeyMethod(212001, "其他", "分支动作")]
        public static async Task branchAction(
            CardEngine game,
            Flow flow,
            [ActionNodeParam("真值")] bool isTrue,
            [ActionNodeParam("动作", false, false, true)] ControlInput thenAction,
            [ActionNodeParam("否则动作", false, false, true)] ControlInput elseAction)
        {
            // The unchosen branch never runs; an unconnected branch arrives as null and the node
            // does nothing.
            var action = isTrue ? thenAction : elseAction;
            if (action == null)
                return;
            // The branch body gets its own scope with no loop state, so a breakLoop or
            // continueLoop inside it walks past this scope to the nearest enclosing loop.
            flow.EnterScope();
            await game.runActions(flow, action);
            flow.ExitScope();
        }

        [ObsoletedKeyMethod(212002, "其他", "重复动作")]
        public static async Task forAction(
            CardEngine game,
            Flow flow,
            ActionNode node,
            [ActionNodeParam("数量")] int count,
            [ActionNodeParam("动作", false, false, true)] ControlInput action,
            [ActionNodeParam("重复次数", false, false, true)] int repeatTime)
        {
            if (action == null)
                return;

            // The port is looked up once and rewritten on every pass, so the body can read the
            // 1-based iteration number.
            ValueOutput repeatTimePort = node.getOutputPort<ValueOutput>("repeatTime");
            // Runs count times, or not at all when count is 0 or negative; e.g. count 3 publishes
            // repeatTime 1, 2, 3 unless a break stops it.
            for (int i = 1; i <= count; i++)
            {
                // A fresh scope per iteration lets breakLoop and continueLoop terminate just the
                // current pass without affecting later ones.
                var scope = flow.EnterScope();
                setScopeLooping(scope);
                flow.setValue(repeatTimePort, i);
                await game.runActions(flow, action);
                // The state lives on the iteration scope, so it must be read before ExitScope.
                // State 3 needs no handling: terminating the scope already ended this pass, and
                // the loop simply moves on to i + 1.
                int state = getScopeLoopState(scope);
                flow.ExitScope();
                // For example, with count 5, a break during pass 2 leaves passes 3 to 5 unrun.
                if (state == 2)
                    break;
            }
        }

        [ObsoletedKeyMethod(112008, "其他", "X到Y之间的随机整数")]
        [return: ActionNodeParam("值")]
        public static int randomInt(
            CardEngine game,
            [ActionNodeParam("整数X")] int countX,
            [ActionNodeParam("整数Y")] int countY)
        {
            return game.randomInt(countX, countY);
        }

        [THHActionMethod(112009, "其他", "是否不存在")]
        [return: ActionNodeParam("不存在")]
        public static bool isNotExists([ActionNodeParam("值")] object value)
        {
            return value == null;
        }

        [THHActionMethod(212006, "其他", "停止重复动作")]
        public static void breakLoop(Flow flow)
        {
            // Walk outward from the innermost scope to the first one carrying any loop state,
            // skipping branch scopes and other untagged scopes.
            var scope = flow.currentScope;
            while (scope != null)
            {
                if (getScopeLoopState(scope) > 0)
                    break;

                scope = scope.parentScope;
            }
            // Outside any loop this does nothing. If the nearest tagged scope is already 2 or 3,
            // the search stops there and does not go on to an outer loop.
            if (scope == null || !isScopeLooping(scope))
                return;
            // State 2 is read by forAction after the pass ends and stops the whole loop, while
            // terminate cuts off the rest of this pass.
            setScopeLoopState(scope, 2);
            scope.terminate();
        }

        [THHActionMethod(212007, "其他", "跳过重复动作")]
        public static void continueLoop(Flow flow)
        {
            var scope = flow.currentScope;
            while (scope != null)
            {
                if (getScopeLoopState(scope) > 0)
                    break;

                scope = scope.parentScope;
            }
            if (scope == null || !isScopeLooping(scope))
                return;
            // State 3 ends only this pass: forAction treats it like a normal finish and continues
            // with the next iteration.
            setScopeLoopState(scope, 3);
            scope.terminate();
        }

        [THHActionMethod(112010, "其他", "根据条件选择值")]
        public static object chooseIf(
            CardEngine game,
            [ActionNodeParam("条件")] bool isTrue,
            [ActionNodeParam("成立值")] object value,
            [ActionNodeParam("否则值")] object elseValue)
        {
            // Both values arrive already computed as inputs; the condition only decides which one
            // is returned.
            return isTrue ? value : elseValue;
        }

        [THHActionMethod(200001, "游戏", "使玩家获胜")]
        [EventNode(typeof(GameEndEventDefine))]
        public static async Task makePlayersWin(
            CardEngine game,
            Flow flow,
            ActionNode node,
            [ActionNodeParam("玩家")] Player[] players,
            [ActionNodeParam("游戏结束事件", false, false, true)] [NodeParamEventType(typeof(GameEndEventDefine))] EventArg outEvent)
        {
            // A null player array becomes an empty one before gameEnd is called.
            outEvent = await THHGame.gameEnd(game, players ?? Array.Empty<Player>());
            setOutParam(flow, node, "outEvent", outEvent);
        }

        [THHActionMethod(200002, "游戏", "使玩家失败")]
        [EventNode(typeof(GameEndEventDefine))]
        public static async Task makePlayersLose(
            CardEngine game,
            Flow flow,
            ActionNode node,
            [ActionNodeParam("玩家")] Player[] losers,
            [ActionNodeParam("游戏结束事件", false, false, true)] [NodeParamEventType(typeof(GameEndEventDefine))] EventArg outEvent)
        {
            // Winners are all players from getSortedPlayers except the listed losers; e.g. with
            // players A and B and losers [A], winners is [B]. A null list makes every player a
            // winner, and listing every player leaves winners empty.
            Player[] winners = losers == null ?
                THHGame.getSortedPlayers(game) :
                THHGame.getSortedPlayers(game).Except(losers).ToArray();
            outEvent = await THHGame.gameEnd(game, winners);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        [THHActionMethod(200004, "游戏", "创建牌堆")]
        [return: ActionNodeParam("牌堆")]
        public static Pile createPile(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("牌堆名")] string pileName,
            [ActionNodeParam("容量")] int capacity)
        {
            if (player == null || pileName == null)
                return null;
            // An existing pile with that name is returned as it is, so repeated calls do not add
            // duplicates, and capacity has no effect in that case.
            Pile existing = player.getPile(pileName);
            if (existing != null)
                return existing;
            Pile pile = new Pile(pileName, capacity);
            player.addPile(game, pile);
            return pile;
        }

        [THHActionMethod(200005, "游戏", "删除牌堆")]
        [return: ActionNodeParam("成功删除")]
        public static bool removePile(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("牌堆")] Pile pile)
        {
            if (player == null || pile == null)
                return false;
            // Null inputs report false without calling the engine; otherwise the result is
            // whatever removePlayerPile reports.
            return player.removePlayerPile(game, pile);
        }

        [THHActionMethod(200006, "游戏", "从牌堆将卡牌移动到目标牌堆")]
        [EventNode(typeof(MoveCardEventDefine))]
        [return: ActionNodeParam("成功移动")]
        public static async Task<bool> moveCardFromPileToPile(
            CardEngine game,
            Flow flow,
            ActionNode node,
            [ActionNodeParam("卡牌")] Card card,
            [ActionNodeParam("源牌堆")] Pile fromPile,
            [ActionNodeParam("目标牌堆")] Pile toPile,
            [ActionNodeParam("卡牌移动事件", false, false, true)] [NodeParamEventType(typeof(MoveCardEventDefine))] EventArg outEvent,
            [ActionNodeParam("位置")] int position = -1)
        {
            // With no card the node reports failure and a null event without calling the engine.
            if (card == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return false;
            }

            // Success is read from the move event's "是否成功" variable; a null event counts as
            // failure.
            EventArg moveArg = await card.moveCardFromPileToPile(game, fromPile, toPile, position);
            setOutParam(flow, node, "outEvent", moveArg);
            return moveArg != null && moveArg.getVar<bool>("是否成功");
        }

        [ObsoletedKeyMethod(101002, "玩家", "获取玩家属性")]
        [return: ActionNodeParam("值")]
        public static object getPlayerProp(
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("属性名称")] string propName)
        {
            // A null player yields null; propName is passed on unchecked.
            return player?.getProp(propName);
        }

        [ObsoletedKeyMethod(201002, "玩家", "设置玩家属性")]
        public static void setPlayerProp(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("属性名称")] string propName,
            [ActionNodeParam("值")] object value)
        {
            player?.setProp(game, propName, value);
        }

        [ObsoletedKeyMethod(101003, "玩家", "获取玩家对手")]
        [return: ActionNodeParam("对手玩家")]
        public static Player getPlayerOpponent(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return null;

            // The opponent comes from the game, so the player's own state is not consulted here.
            return THHGame.getOpponent(game, player);
        }

        [ObsoletedKeyMethod(101004, "玩家", "获取玩家英雄", "GetMaster")]
        [return: ActionNodeParam("卡牌")]
        public static Card getMaster(
            [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return null;

            return THHPlayer.getMaster(player);
        }

        [ObsoletedKeyMethod(101005, "玩家", "获取当前回合的玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player getCurrentPlayer(
            CardEngine game)
        {
            return THHGame.getCurrentPlayer(game);
        }

        [THHActionMethod(101022, "玩家", "获取某个回合的玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player getPlayerOfTurn(
            CardEngine game,
            [ActionNodeParam("回合数")] int turnCount)
        {
            // Turns are counted from 1, so a turn number of 0 or below has no player.
            if (turnCount <= 0)
                return null;
            Player firstPlayer = THHGame.getSortedPlayers(game).FirstOrDefault();
            if (firstPlayer == null)
                return null;
            // Only parity matters: odd turns belong to the first sorted player and even turns to
            // that player's opponent; e.g. turn 3 gives the first player and turn 4 the opponent.
            return turnCount % 2 == 1 ? firstPlayer : THHGame.getOpponent(game, firstPlayer);
        }

        [ObsoletedKeyMethod(101006, "玩家", "获取玩家的手牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getHandCards(
            [ActionNodeParam("玩家")] Player player)
        {
            // A null player gives an empty array rather than null, so nodes that iterate the
            // result need no null check.
            if (player == null)
                return Array.Empty<Card>();

            return THHPlayer.getHand(player);
        }

        [ObsoletedKeyMethod(101007, "玩家", "获取玩家的墓地卡牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getPlayerGraveCards(
            [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return Array.Empty<Card>();

            return THHPlayer.getGrave(player);
        }

        [ObsoletedKeyMethod(101008, "玩家", "获取玩家牌库中的卡牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getPlayerDeckCards(
            [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return Array.Empty<Card>();

            return THHPlayer.getDeck(player);
        }

        [ObsoletedKeyMethod(201003, "玩家", "抽目标卡牌")]
        [EventNode(typeof(DrawEventDefine), typeof(BurnEventDefine))]
        public static Task drawTargetCard(
            CardEngine game,
            [ActionNodeParam("卡牌")] Card targetCard,
            [ActionNodeParam("抽牌事件")] [NodeParamEventType(typeof(DrawEventDefine))] out EventArg outEventDraw,
            [ActionNodeParam("爆牌事件")] [NodeParamEventType(typeof(BurnEventDefine))] out EventArg outEventBurn)
        {
            // Both out events must be assigned on every path; a null card completes at once
            // without drawing.
            if (targetCard == null)
            {
                outEventDraw = null;
                outEventBurn = null;
                return Task.CompletedTask;
            }
            // The method is not async because async methods cannot have out parameters, so the
            // engine's Task is returned directly with the events filled through its out arguments.
            // The card is drawn for its own owner.
            return THHPlayer.draw(targetCard.owner, game, targetCard, out outEventDraw, out outEventBurn);
        }

        [Obsolete]
        [ObsoletedKeyMethod(201004, "玩家", "从一定数量的卡牌中选择一张")]
        [return: ActionNodeParam("卡牌")]
        public static Task<Card> selectOneFromManyCardsRuleObsolete(
            CardEngine game,
            Card card,
            [ActionNodeParam("卡牌")] Card[] cards,
            [ActionNodeParam("数量")] int count)
        {
            if (cards == null)
                return Task.FromResult<Card>(null);
            // The chooser is the owner of the source card, not a player input as in
            // selectOneFromManyCards.
            return THHGame.askSelect(game, card.owner, cards, count);
        }

        [Obsolete]
        [ObsoletedKeyMethod(201005, "玩家", "从一定数量的卡牌定义中选择一张")]
        [return: ActionNodeParam("卡牌定义")]
        public static Task<CardDefine> selectOneFromManyDefinesRuleObsolete(
            CardEngine game,
            Card card,
            [ActionNodeParam("卡牌定义")] CardDefine[] defines,
            [ActionNodeParam("数量")] int count)
        {
            if (defines == null)
                return null;
            return THHGame.askSelect(game, card.owner, defines, count);
        }

        [THHActionMethod(201016, "玩家", "从一定数量的卡牌中选择一张")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> selectOneFromManyCards(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("卡牌")] Card[] cards,
            [ActionNodeParam("数量")] int count)
        {
            if (cards == null)
                return null;
            // Selection runs as an event; the chosen card is read from the finished event's "所选卡牌"
            // variable, and a null event gives null.
            EventArg arg = await SelectCardEventDefine.doEvent(game, player, cards, count);
            if (arg == null)
                return null;
            return arg.getVar<Card>("所选卡牌");
        }

        [THHActionMethod(201017, "玩家", "从一定数量的卡牌定义中选择一张")]
        [return: ActionNodeParam("卡牌定义")]
        public static async Task<CardDefine> selectOneFromManyDefines(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("卡牌定义")] CardDefine[] defines,
            [ActionNodeParam("数量")] int count)
        {
            if (defines == null)
                return null;
            // The define version reads its result from the same "所选卡牌" variable name as the card
            // version.
            EventArg arg = await SelectCardDefineEventDefine.doEvent(game, player, defines, count);
            if (arg == null)
                return null;
            return arg.getVar<CardDefine>("所选卡牌");
        }

        // ------------------------------ 法术伤害 ---------------------------
        [ObsoletedKeyMethod(101016, "玩家", "获取法术伤害", "GetSpellDamage")]
        [return: ActionNodeParam("伤害")]
        public static int getSpellDamage(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("基础伤害")] int baseDamage,
            [ActionNodeParam("法术牌")] Card spellCard)
        {
            // A missing player yields 0, not baseDamage.
            if (player == null)
                return 0;

            return player.getSpellDamage(game, baseDamage, spellCard);
        }

        [ObsoletedKeyMethod(101009, "玩家", "获取玩家延迟区")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getHead(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return Array.Empty<Card>();

            return THHPlayer.getHead(player);
        }

        [ObsoletedKeyMethod(101010, "玩家", "获取玩家技能")]
        [return: ActionNodeParam("卡牌")]
        public static Card getSkill(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return null;

            return THHPlayer.getSkill(player);
        }

        [ObsoletedKeyMethod(201006, "玩家", "复原技能")]
        [EventNode(typeof(SetCardPropEventDefine))]
        public static async Task resetSkill(
            CardEngine game,
            Flow flow,
            ActionNode node,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("卡牌属性更改事件", false, false, true)] [NodeParamEventType(typeof(SetCardPropEventDefine))] EventArg outEvent)
        {
            // Nothing is reset unless the skill is marked used; in that case, or for a null
            // player, the port receives a null event.
            if (player == null || !THHPlayer.getSkill(player).isUsed(game))
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            // Clearing the used flag produces a card-property event, which is published on the
            // output port.
            outEvent = await THHPlayer.getSkill(player).setUsed(game, false);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        [ObsoletedKeyMethod(101011, "玩家", "获取玩家道具")]
        [return: ActionNodeParam("卡牌")]
        public static Card getItem(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return null;

            return THHPlayer.getItem(player);
        }

        [ObsoletedKeyMethod(101012, "玩家", "玩家是否装备道具")]
        [return: ActionNodeParam("值")]
        public static bool playerHasItem([ActionNodeParam("玩家")] Player player)
        {
            // For a null player the conditional access yields null, so the result is false.
            return player?.getItem() != null;
        }

        [ObsoletedKeyMethod(201007, "玩家", "摧毁道具")]
        [EventNode(typeof(SetCardPropEventDefine))]
        public static async Task destroyItem(
            CardEngine game,
            Flow flow,
            ActionNode node,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("卡牌属性更改事件", false, false, true)] [NodeParamEventType(typeof(SetCardPropEventDefine))] EventArg outEvent)
        {
            // With no player or no equipped item the port is cleared to null and nothing is
            // destroyed.
            if (player == null || player.getItem() == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            // The equipped item is destroyed through kill, and the resulting event goes to the
            // output port.
            outEvent = await THHPlayer.getItem(player).kill(game);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        [ObsoletedKeyMethod(101013, "玩家", "获取玩家暂存区")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getWarp(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
                return Array.Empty<Card>();

            return THHPlayer.getWarp(player);
        }

        [ObsoletedKeyMethod(101014, "玩家", "获取当前灵力值")]
        [return: ActionNodeParam("值")]
        public static int getGem(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            // A null player reads as 0 gems.
            if (player == null)
                return 0;
            
            return THHPlayer.getGem(player);
        }
    }

    /*
     * Editor graph nodes that read and change player mana, max mana and fatigue, run reveal duels,
     * look up and test card piles, and add, remove, edit or hide buffs. Most methods first check their
     * inputs for null and return a neutral value (0, false, null or an empty array). Otherwise they
     * hand the work to THHPlayer, THHGame, THHCard, THHBuff or the object itself. Async nodes await
     * the engine call and publish the resulting event through setOutParam under a named port such as
     * "outEvent", so downstream nodes read it from the flow. Obsolete overloads sit beside their
     * replacements and use the same result variable names.
     */
    /// <summary>
    /// 特效编辑器参数部分 <br/>
    /// 以下定义参数部分 <br/>
    /// </summary>
    public static partial class EffectEditorLibrary
    {
        #region effect_editor_params 特效编辑器的自定义函数
        #region Game

        #endregion

        #region Player
        /// <summary>
        /// 获取灵力上限
        /// </summary>
        [ObsoletedKeyMethod(101015, "玩家", "获取灵力上限")]
        [return: ActionNodeParam("值")]
        public static int getMaxGem(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            // A missing player yields 0 instead of being passed to THHPlayer.getMaxGem, so an
            // unconnected player port reads as zero max mana.
            if(player == null)
            {
                return 0;
            }
            return THHPlayer.getMaxGem(player);
        }

        /// <summary>
        /// 设置当前灵力值
        /// </summary>
        [EventNode(typeof(SetGemEventDefine))]
        [ObsoletedKeyMethod(201001, "玩家", "设置当前灵力值")]
        public static async Task setGem(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("数量")] int count,
            [ActionNodeParam("设置灵力值事件", false, false, true), NodeParamEventType(typeof(SetGemEventDefine))] 
            EventArg outEvent)
        {
            // With no player the node still writes null to "outEvent", so the event port is set
            // even though no mana change ran.
            if(player == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }

            // 执行效果
            outEvent = await THHPlayer.setGem(player, game, count);
            // Assigning the outEvent parameter only changes the local copy. The event reaches the
            // graph solely through this setOutParam call.
            setOutParam(flow, node, "outEvent", outEvent);
        }


        /// <summary>
        /// 增加当前灵力值
        /// </summary>
        [EventNode(typeof(SetGemEventDefine))]
        [ObsoletedKeyMethod(201008, "玩家", "增加当前灵力值")]
        public static async Task addGem(CardEngine game, Flow flow, ActionNode node,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("数量")] int count,
            [ActionNodeParam("设置灵力值事件", false, false, true), NodeParamEventType(typeof(SetGemEventDefine))]
            EventArg outEvent)
        {
            // Past this check, the new value is the current mana plus count, written through
            // setGem, so the output is a SetGem event. For example, 3 mana and count 2 gives
            // setGem(5), and a negative count lowers mana.
            if (player == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }

            // 执行效果
            outEvent = await THHPlayer.setGem(player, game, THHPlayer.getGem(player) + count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// 设置灵力上限
        /// </summary>
        [EventNode(typeof(SetMaxGemEventDefine))]
        [ObsoletedKeyMethod(201009, "玩家", "设置灵力上限")]
        public static async Task setMaxGem(CardEngine game, Flow flow, ActionNode node,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("数量")] int count,
            [ActionNodeParam("设置最大灵力值事件", false, false, true), NodeParamEventType(typeof(SetMaxGemEventDefine))]
            EventArg outEvent)
        {
            // A null player publishes a null event and skips THHPlayer.setMaxGem entirely.
            if (player == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }

            // 执行效果
            outEvent = await THHPlayer.setMaxGem(player, game, count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// 增加灵力上限
        /// </summary>
        [EventNode(typeof(SetMaxGemEventDefine))]
        [ObsoletedKeyMethod(201010, "玩家", "增加灵力上限")]
        public static async Task addMaxGem(CardEngine game, Flow flow, ActionNode node,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("数量")] int count,
            [ActionNodeParam("设置最大灵力值事件", false, false, true), NodeParamEventType(typeof(SetMaxGemEventDefine))]
            EventArg outEvent)
        {
            // Like addGem, but on the maximum: a max of 6 with count 1 calls setMaxGem(7), and the
            // event is the SetMaxGem kind.
            if (player == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }

            // 执行效果
            outEvent = await THHPlayer.setMaxGem(player, game, THHPlayer.getMaxGem(player) + count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// 信仰对决（旧版）
        /// </summary>
        [System.Obsolete]
        [THHActionMethod(201011, "玩家", "信仰对决（过时）", "信仰对决")] // 请勿更改其中字符串的值，这是特效编辑器的文件约定。
        [return: ActionNodeParam("是否胜利")]
        public static bool faithduel(
            CardEngine game, Flow flow, ActionNode node,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("筛选条件")] ControlInput filter,
            [ActionNodeParam("筛选卡牌", false, false, true)] Card element,
            // outputs
            [ActionNodeParam("己方卡牌", false, false, true)] Card selfCard,
            [ActionNodeParam("对方卡牌", false, false, true)] Card opponentCard)
        {
            // The old overload takes a ControlInput filter, has no event output and returns false
            // for a missing player.
            if (player == null)
            {
                return false;
            }
            // Waits on the reveal-duel task synchronously through .Result. The filter lambda binds
            // each candidate card as element and asks evaluateBoolControlInput for a bool.
            EventArg eventArg = THHPlayer.revealDuel(player, game, (card) => evaluateBoolControlInput(flow, filter, element, card)).Result;

            // 念功部分处理结果并返回
            flow.setValue(node.getOutputPort<ValueOutput>("selfCard"), eventArg.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_SELF_CARD));
            // This overload writes its card outputs straight onto the output ports with
            // flow.setValue, while the newer overload goes through setOutParam.
            flow.setValue(node.getOutputPort<ValueOutput>("opponentCard"), eventArg.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_OPPONENT_CARD));
            // The win flag is read from the duel event under the same variable-name constant the
            // async overload uses.
            return eventArg.getVar<bool>(EDITOR_PARAM_NAME_FAITHDUEL_WIN);
        }

        /// <summary>
        /// 信仰对决
        /// </summary>
        [EventNode(typeof(RevealDuelEventDefine))]
        [THHActionMethod(201012, "玩家", "信仰对决")]
        [return: ActionNodeParam("是否胜利")]
        public static async Task<bool> faithduel(
            CardEngine game, Flow flow, ActionNode node,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("筛选条件")] NodeValueRef<bool> filter,
            [ActionNodeParam("筛选卡牌", false, false, true)] Card element,
            // outputs
            [ActionNodeParam("己方卡牌", false, false, true)] Card selfCard,
            [ActionNodeParam("对方卡牌", false, false, true)] Card opponentCard,
            [ActionNodeParam("信仰对决事件", false, false, true), NodeParamEventType(typeof(RevealDuelEventDefine))] 
            EventArg outEvent)
        {
            // A missing player clears all three outputs to null before returning false, so none of
            // the ports are left unset.
            if (player == null)
            {
                setOutParam(flow, node, "selfCard", null);
                setOutParam(flow, node, "opponentCard", null);
                setOutParam(flow, node, "outEvent", null);
                return false;
            }
            // The duel is awaited here. revealDuel calls the lambda for the cards it tests, and
            // each call evaluates the filter with element bound to that card.
            outEvent = await THHPlayer.revealDuel(player, game, (card) => evaluateBoolControlInput(flow, filter, element, card));

            // 念功部分处理结果并返回
            setOutParam(flow, node, "selfCard", outEvent.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_SELF_CARD));
            // The self card, opponent card and win flag are all pulled from the duel event, so the
            // event carries every result of the duel.
            setOutParam(flow, node, "opponentCard", outEvent.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_OPPONENT_CARD));
            // The whole event is published too, so later nodes can read other variables it
            // carries.
            setOutParam(flow, node, "outEvent", outEvent);
            // The node's bool return is the win flag stored on the event.
            return outEvent.getVar<bool>(EDITOR_PARAM_NAME_FAITHDUEL_WIN);
        }

        /// <summary>
        /// 获取所有玩家
        /// </summary>
        [THHActionMethod(101020, "玩家", "获取所有玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player[] getAllPlayers(CardEngine game)
        {
            // Returns the game's sorted player order. isOffensivePlayer treats the first entry of
            // this same order as the first player.
            return THHGame.getSortedPlayers(game);
        }

        /// <summary>
        /// 获取牌堆（旧版） <br/>
        /// 请使用强类型的 getPile(Player, PileName)
        /// </summary>
        [ObsoletedKeyMethod(101001, "玩家", "获取牌堆（过时）", "GetPile")]
        [System.Obsolete]
        [return: ActionNodeParam("牌堆")]
        public static Pile getPileObsolete([ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆名")] string pileName)
        {
            return player.getPile(pileName);
        }

        /// <summary>
        /// 获取牌堆
        /// </summary>
        [THHActionMethod(101017, "玩家", "获取牌堆")]
        [return: ActionNodeParam("牌堆")]
        public static Pile getPile([ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆名")] PileName pileName)
        {
            // The null literal is typed as NodeConstProxyString, which fixes which equality
            // operator this check uses. An unset pile name returns null, as a missing player does.
            if (player == null || pileName == (NodeConstProxyString)null)
            {
                return null;
            }
            return player.getPile(pileName);
        }

        /// <summary>
        /// 获取目标
        /// </summary>
        [ObsoletedKeyMethod(-10, "玩家", "获取目标")]
        [System.Obsolete]
        [return: ActionNodeParam("目标卡牌")]
        public static Card getTarget(EventArg eventArg, [ActionNodeParam("目标名")] string targetName)
        {
            // Only the name "Target" is handled: it returns the first card of the card array
            // stored on the event under the target-cards variable. Any other name throws
            // NotImplementedException.
            if (targetName == "Target")
            {
                return eventArg.getVar<Card[]>("目标卡牌")[0];
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// 获取玩家的当前回合数
        /// </summary>
        [THHActionMethod(101018, "玩家", "获取玩家的当前回合数")]
        [return: ActionNodeParam("回合数")]
        public static int getPlayerTurnCount(
            [ActionNodeParam("玩家")] Player player)
        {
            // A missing player reads as turn 0, and otherwise the count comes from
            // THHPlayer.getTurnCount.
            if(player == null)
            {
                return 0;
            }
            return THHPlayer.getTurnCount(player);
        }

        /// <summary>
        /// 玩家是否是先手
        /// </summary>
        [THHActionMethod(101019, "玩家",  "玩家是否是先手")]
        [return: ActionNodeParam("真值")]
        public static bool isOffensivePlayer(
            CardEngine game,
            [ActionNodeParam("玩家")] Player player)
        {
            // After this check the player is non-null. FirstOrDefault gives null on an empty
            // player list, so an empty list yields false rather than throwing.
            if (game == null || player == null)
            {
                return false;
            }
            //For now, the offensive player is always the first player in the sorted player list of the game!
            return THHGame.getSortedPlayers(game).FirstOrDefault() == player;
        }

        /// <summary>
        /// 获取疲劳层数
        /// </summary>
        [THHActionMethod(101021, "玩家", "获取疲劳层数")]
        [return: ActionNodeParam("疲劳层数")]
        public static int getFatigue(
            [ActionNodeParam("玩家")] Player player)
        {
            // Null player reads as zero fatigue.
            if (player == null)
            {
                return 0;
            }
            return THHPlayer.getFatigue(player);
        }

        /// <summary>
        /// 设置疲劳层数
        /// </summary>
        [THHActionMethod(201013, "玩家", "设置疲劳层数")]
        public static void setFatigue(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int value)
        {
            // Nothing happens if either game or player is null. The node has no event output, and
            // anything THHPlayer.setFatigue returns is not used.
            if (game == null || player == null)
            {
                return;
            }
            THHPlayer.setFatigue(player, game, value);
        }

        /// <summary>
        /// 增加疲劳层数
        /// </summary>
        [THHActionMethod(201014, "玩家", "增加疲劳层数")]
        public static void addFatigue(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int value)
        {
            // Adds to the current fatigue: 2 layers plus value 1 calls setFatigue(3), and a
            // negative value lowers it.
            if (game == null || player == null)
            {
                return;
            }
            THHPlayer.setFatigue(player, game, THHPlayer.getFatigue(player) + value);
        }

        /// <summary>
        /// 受到疲劳伤害
        /// </summary>
        [THHActionMethod(201015, "玩家", "受到疲劳伤害")]
        public static async Task takeFatigueDamage(Flow flow, ActionNode node, CardEngine game, 
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("疲劳事件", false, false, true), NodeParamEventType(typeof(FatigueEventDefine))] 
            EventArg outEvent)
        {
            // If game or player is null, the fatigue event port gets null and no damage is
            // applied.
            if (game == null || player == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            // THHPlayer.fatigue produces the fatigue event, which is published unchanged.
            outEvent = await THHPlayer.fatigue(player, game);
            setOutParam(flow, node, "outEvent", outEvent);
        }
        #endregion


        #region Pile
        /// <summary>
        /// 获取牌堆中的牌
        /// </summary>
        [ObsoletedKeyMethod(105002, "牌堆", "获取牌堆中的牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getCardsInPile([ActionNodeParam("牌堆")] Pile pile)
        {
            // Pile is returned where Card[] is declared, which relies on an implicit conversion
            // from Pile to Card[].
            return pile;
        }

        /// <summary>
        /// 获取牌库中满足条件的卡牌
        /// </summary>
        [ObsoletedKeyMethod(-6, "牌堆", "获取牌库中满足条件的卡牌")]
        [return: ActionNodeParam("卡牌")]
        [System.Obsolete]
        public static async Task<Card[]> getCardsInDeckWithCondition(CardEngine game, Card card, Flow flow, ActionNode node, [ActionNodeParam("条件")] ControlInput condition)
        {
            // Takes the card's controller's pile named "库". OfType<Card> drops entries that are
            // not Card, and Where keeps cards whose condition evaluates true.
            Card[] cards = card.controller.getPile("库").OfType<Card>().Where(c =>
                {
                    //给结果池塞入了浪费性能
                    ControlInput[] answer = new ControlInput[] { condition };
                    // The Where predicate is synchronous, so the async evaluation is blocked on
                    // with Wait, binding the tested card as element.
                    THHObject.evaluate(card.game, answer, new Dictionary<string, object>() { { "element", c } }).Wait();

                    // The array holds the condition input itself, so the bool is read back from
                    // that input after evaluate has run on it.
                    return answer[0].getValue<bool>();
                }
            ).ToArray();

            // The method contains no await, so the returned task finishes with this array as soon
            // as the filtering ends.
            return cards;
        }

        /// <summary>
        /// 过滤满足条件的卡牌
        /// </summary>
        [ObsoletedKeyMethod(-7, "牌堆", "过滤满足条件的卡牌")]
        [return: ActionNodeParam("卡牌")]
        [System.Obsolete]
        public static async Task<Card[]> getCardsWithCondition(CardEngine game, Flow flow, ActionNode node
            , [ActionNodeParam("卡牌")] Card[] cards, [ActionNodeParam("条件")] ControlInput condition, [ActionNodeParam("被过滤的卡牌", false, false, true)] Card filteringCard)
        {
            // Survivors keep the input order, because cards are tested one after another and added
            // in that order.
            List<Card> newCards = new List<Card>();
            foreach(Card card in cards)
            {
                ControlInput[] answer = new ControlInput[] { condition };
                // Each card is bound as element, and the node's "zoneFrom" flow variable is passed
                // along so the condition can refer to the source zone.
                await THHObject.evaluate(game, answer, new Dictionary<string, object>() { { "element", card }, { "zoneFrom", flow.getVar(node, "zoneFrom") } });

                // Only cards whose condition input evaluated to true are kept.
                if (answer[0].getValue<bool>())
                {
                    newCards.Add(card);
                }
            }
            return newCards.ToArray();
        }

        /// <summary>
        /// 获取卡牌数量
        /// </summary>
        [ObsoletedKeyMethod(-5, "牌堆", "获取卡牌数量")]
        [return: ActionNodeParam("数量")]
        [System.Obsolete]
        public static int getCardsCount([ActionNodeParam("卡牌")] Card[] cards)
        {
            // A null array counts as zero cards rather than throwing.
            if (cards == null)
            {
                return 0;
            }
            else
            {
                return cards.Length;
            }
        }

        /// <summary>
        /// 卡牌所在牌堆判断（旧版）
        /// </summary>
        [System.Obsolete]
        [ObsoletedKeyMethod(105001, "牌堆", "卡牌所在牌堆判断（过时）")]
        [return: ActionNodeParam("值")]
        public static bool checkCardPileObsolete([ActionNodeParam("卡牌")] Card card, [ActionNodeParam("牌堆")] string pileName)
        {
            // The null-conditional chain turns a null card or a card outside any pile into a null
            // name, which then matches only a null pileName.
            return card?.pile?.name == pileName;
        }


        /// <summary>
        /// 卡牌所在牌堆判断
        /// </summary>
        [THHActionMethod(105005, "牌堆", "卡牌所在牌堆判断")]
        [return: ActionNodeParam("值")]
        public static bool checkCardPile([ActionNodeParam("卡牌")] Card card, [ActionNodeParam("牌堆名")] PileName pileName)
        {
            // Same null propagation as the string version. For a null card or pile, the result
            // depends only on how pileName compares to null.
            return card?.pile?.name == pileName;
        }

        /// <summary>
        /// 玩家牌堆是否发生改变 <br/>
        /// 仅在【牌变化时】的事件中生效
        /// </summary>
        [ObsoletedKeyMethod(-13, "牌堆", "玩家牌堆是否发生改变")]
        [System.Obsolete]
        [return: ActionNodeParam("是否已改变")]
        public static bool isPlayerPileChanged(EventArg moveCardEvent, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆名")] string pileName)
        {
            // The source and destination piles are read from the move-card event, so this only has
            // meaning for that event's arguments.
            Pile fromPile = moveCardEvent.getVar<Pile>(EDITOR_PARAM_NAME_FROM_PILE);
            Pile toPile = moveCardEvent.getVar<Pile>(EDITOR_PARAM_NAME_TO_PILE);

            // True when the named pile of this player lost the card or received it, meaning either
            // side of the move touched it.
            return (fromPile.owner == player && fromPile.name == pileName)
                || (toPile.owner == player && toPile.name == pileName);
        }

        /// <summary>
        /// 获取牌堆名
        /// </summary>
        [THHActionMethod(105003, "牌堆", "获取牌堆名")]
        [return: ActionNodeParam("牌堆名")]
        public static string getPileName([ActionNodeParam("牌堆")] Pile pile)
        {
            // A null pile yields a null name instead of throwing.
            if(pile == null)
            {
                return null;
            }
            return pile.name;
        }

        /// <summary>
        /// 获取牌堆所属玩家
        /// </summary>
        [THHActionMethod(105004, "牌堆", "获取牌堆所属玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player getOwnerOfPile(CardEngine game, [ActionNodeParam("牌堆")] Pile pile)
        {
            // A null pile gives no owner, and game is not consulted.
            if (pile == null)
            {
                return null;
            }
            return pile.owner;
        }
        #endregion

        #region Buff
        /// <summary>
        /// 该增益
        /// </summary>
        [ObsoletedKeyMethod(106001, "增益", "该增益")]
        [return: ActionNodeParam("增益")]
        public static Buff thisBuff(Buff buff)
        {
            // Returns the buff it is given unchanged, exposing the current buff as a node output.
            return buff;
        }

        /// <summary>
        /// 添加增益
        /// </summary>
        [EventNode(typeof(MassAddBuffEventDefine))]
        [ObsoletedKeyMethod(206001, "增益", "添加增益")]
        [return: ActionNodeParam("增益")]
        public static async Task<Buff[]> addBuff(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("卡牌")] Card[] cards, 
            [ActionNodeParam("增益定义")] BuffDefine buffDefine,
            [ActionNodeParam("群体添加增益事件", false, false, true), NodeParamEventType(typeof(MassAddBuffEventDefine))] 
            EventArg outEvent)
        {
            // With no cards or no buff define, an empty array is returned, not null, so downstream
            // loops see zero buffs. The event port gets null.
            if(cards == null || buffDefine == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return Array.Empty<Buff>();
            }
            
            // 执行效果
            outEvent = await THHCard.addBuffs(cards, game, buffDefine);
            // The mass-add event is published as is.
            setOutParam(flow, node, "outEvent", outEvent);
            // The returned buffs are read from the event's "增益" variable, so they are whatever
            // addBuffs recorded there.
            return outEvent.getVar<Buff[]>("增益");
        }

        /// <summary>
        /// 移除增益
        /// </summary>
        [EventNode(typeof(RemoveBuffEventDefine))]
        [ObsoletedKeyMethod(206002, "增益", "移除增益")]
        [return: ActionNodeParam("增益是否移除")]
        public static async Task<bool> removeBuff(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("卡牌")] Card card, 
            [ActionNodeParam("增益")] Buff buff,
            [ActionNodeParam("移除增益事件", false, false, true), NodeParamEventType(typeof(RemoveBuffEventDefine))] 
            EventArg outEvent)
        {
            // A missing card or buff returns false without calling removeBuff.
            if(card == null || buff == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return false;
            }

            // 执行效果
            // 注意：是否移除成功并不是该节点的责任
            outEvent = await THHCard.removeBuff(card, game, buff);
            setOutParam(flow, node, "outEvent", outEvent);
            // A null event from removeBuff becomes false through ?. and ??. Otherwise the event's
            // "是否成功" flag is returned.
            return outEvent?.getVar<bool>("是否成功") ?? false;
        }

        /// <summary>
        /// 是否具有增益
        /// </summary>
        [ObsoletedKeyMethod(106003, "增益", "是否具有增益")]
        [return: ActionNodeParam("值")]
        public static bool hasBuff([ActionNodeParam("卡牌")] Card card, [ActionNodeParam("增益定义")] BuffDefine buffDefine)
        {
            // False for a null card or define, otherwise the card's own hasBuff answer.
            if (card == null || buffDefine == null)
            {
                return false;
            }
            return card.hasBuff(buffDefine);
        }

        /// <summary>
        /// 设置增益属性
        /// </summary>
        [EventNode(typeof(BuffPropertyChangeEventDefine))]
        [ObsoletedKeyMethod(206003, "增益", "设置增益属性")]
        public static async Task setBuffProp(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("增益")] Buff[] buffs, 
            [ActionNodeParam("属性名称")] string propName, 
            [ActionNodeParam("值")] object value,
            [ActionNodeParam("增益属性更改事件", false, false, true), NodeParamEventType(typeof(BuffPropertyChangeEventDefine))] 
            EventArg[] outEvent)
        {
            // A null buffs array publishes a null event array. Null elements inside a non-null
            // array are skipped in the loop below.
            if(buffs == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }

            // 执行效果
            List<EventArg> outEventList = new List<EventArg>();
            // Buffs are updated one at a time, each awaited before the next. The event array has
            // one entry per non-null buff, so with 3 buffs of which one is null it holds 2 events
            // and its indices no longer line up with buffs.
            for(int i = 0;i < buffs.Length;i++)
            {
                if(buffs[i] != null)
                {
                    outEventList.Add(await THHBuff.setProp(buffs[i], game, propName, value));
                }
            }
            // The list is converted to an array and published under "outEvent".
            outEvent = outEventList.ToArray();
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// 获取增益属性
        /// </summary>
        [ObsoletedKeyMethod(106004, "增益", "获取增益属性")]
        [return: ActionNodeParam("值")]
        public static object getBuffProp([ActionNodeParam("增益")] Buff buff, [ActionNodeParam("属性名称")] string propName)
        {
            // Null buff gives null. Otherwise the value comes from buff.getProp with the given
            // name.
            if(buff == null)
            {
                return null;
            }
            return buff.getProp(propName);
        }

        /// <summary>
        /// 获取单个增益的定义
        /// </summary>
        [THHActionMethod(106005, "增益", "获取单个增益的定义")]
        [return: ActionNodeParam("增益定义")]
        public static BuffDefine getDefineOfBuff(CardEngine game, [ActionNodeParam("增益")] Buff buff)
        {
            // Null buff gives a null define.
            if(buff == null)
            {
                return null;
            }
            return buff.define;
        }

        /// <summary>
        /// 获取卡牌上的所有增益
        /// </summary>
        [THHActionMethod(106006, "增益", "获取卡牌上的所有增益")]
        [return: ActionNodeParam("增益")]
        public static Buff[] getAllBuffsOnCard([ActionNodeParam("卡牌")] Card card)
        {
            // A null card returns null, not an empty array, unlike addBuff's empty result.
            if(card == null)
            {
                return null;
            }
            return card.getBuffs();
        }

        /// <summary>
        /// 设置增益属性可见性
        /// </summary>
        [EventNode(typeof(ChangeBuffPropVisibilityEventDefine))]
        [THHActionMethod(206004, "增益", "设置增益属性可见性")]
        [return: ActionNodeParam("增益")]
        public static async Task setBuffPropVisibility(Flow flow, ActionNode node, CardEngine game,  
            [ActionNodeParam("增益")] Buff[] buffs,
            [ActionNodeParam("属性名称")] string propName,
            [ActionNodeParam("玩家")] Player player,
            [ActionNodeParam("可见")] bool visible,
            [ActionNodeParam("增益属性可见性更改事件", false, false, true), NodeParamEventType(typeof(ChangeBuffPropVisibilityEventDefine))]
            EventArg[] outEvent)
        {
            // Any of buffs, player or propName being null publishes a null event array and changes
            // nothing.
            if(buffs == null || player == null || propName == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }

            // 执行效果
            List<EventArg> outEventList = new List<EventArg>();
            // Null buffs are skipped as in setBuffProp. The flag is negated because
            // setPropInvisibleTo takes "invisible": visible = true calls it with false.
            for(int i = 0;i < buffs.Length;i++)
            {
                if(buffs[i] != null)
                {
                    // 注意：参数是不可见
                    outEventList.Add(await buffs[i].setPropInvisibleTo(game, propName, player, !visible));
                }
            }
            // The array holds one event per non-null buff, published under "outEvent".
            outEvent = outEventList.ToArray();
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// 增益属性是否可见
        /// </summary>
        [THHActionMethod(106007, "增益", "增益属性是否可见")]
        [return: ActionNodeParam("可见")]
        public static bool isBuffPropVisibleTo(
            [ActionNodeParam("增益")] Buff buff,
            [ActionNodeParam("属性名称")] string propName,
            [ActionNodeParam("玩家")] Player player)
        {
            // Missing inputs report not visible. Otherwise the answer is the negation of
            // isPropInvisibleTo, matching the inverted flag in setBuffPropVisibility.
            if(buff == null || player == null || propName == null)
            {
                return false;
            }
            // 注意：参数是不可见
            return !buff.isPropInvisibleTo(propName, player);
        }
        #endregion
        #endregion
    }

    /*
     * Exposes card-snapshot queries and collection operations as static graph nodes. Each node is
     * tagged with an attribute carrying a numeric id, a category and a label, and each parameter is
     * tagged for the editor. Snapshot readers share one pattern: a null snapshot returns a neutral
     * value (null, false, 0 or an empty array), and otherwise the call is delegated to the
     * CardSnapshot, passing the CardEngine where the read needs game state. Collection nodes take and
     * return object arrays, and those that compare elements use GraphTypeHelper.graphEqualityComparer.
     * The filter, sort, for-each and all nodes run a sub-graph per element: each writes the current
     * element into this node's "element" output port, evaluates a condition or action, then reads the
     * result, so the element port must be set before each evaluation.
     */
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// Returns the live card behind a snapshot, or null when no snapshot is wired in.
        /// </summary>
        [ObsoletedKeyMethod(104001, "卡牌快照", "获取卡牌快照对应卡牌")]
        [return: ActionNodeParam("卡牌", false, false)]
        public static Card getCardOfCardSnapshot([ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return null;
            }
            return card.card;
        }

        /// <summary>
        /// Returns the snapshot's card definition rather than its current state; a null input gives
        /// null.
        /// </summary>
        [ObsoletedKeyMethod(104002, "卡牌快照", "获取卡牌快照卡牌定义")]
        [return: ActionNodeParam("卡牌定义", false, false)]
        public static CardDefine getCardDefineOfCardSnapshot([ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return null;
            }
            return card.define;
        }

        [ObsoletedKeyMethod(104003, "卡牌快照", "卡牌快照类型判断")]
        [return: ActionNodeParam("真值", false, false)]
        [Obsolete]
        public static bool IsTypeOfCardSnapshotObsolete([ActionNodeParam("卡牌快照", false, false)]CardSnapshot card, [ActionNodeParam("卡牌类型", true, false)]CardDefineSelect select)
        {
            if (card == null)
            {
                return false;
            }
            // Any select value not named in a case, including values outside the enum, falls
            // through to the item check, so an unknown selection answers whether the snapshot is
            // an item.
            switch (select)
            {
                case CardDefineSelect.Spell:
                    return card.isSpell();
                case CardDefineSelect.Servant:
                    return card.isServant();
                case CardDefineSelect.Master:
                    return card.isMaster();
                case CardDefineSelect.Skill:
                    return card.isSkill();
                default:
                    return card.isItem();
            }
        }

        [ObsoletedKeyMethod(104017, "卡牌快照", "卡牌快照类型判断")]
        [return: ActionNodeParam("真值", false, false)]
        public static bool IsTypeOfCardSnapshot([ActionNodeParam("卡牌快照", false, false)]CardSnapshot card, [ActionNodeParam("卡牌类型", false, false)]CardType type)
        {
            // If either input is missing the result is false; otherwise the definition's type is
            // compared with the value wrapped by the CardType argument.
            if (card == null || type == null)
            {
                return false;
            }
            return card.define.type == type.value;
        }

        [ObsoletedKeyMethod(104004, "卡牌快照", "卡牌快照关键词判断")]
        [return: ActionNodeParam("真值", false, false)]
        public static bool CardSnapshotHasKeywords(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card, [ActionNodeParam("关键词", false, false)]KeywordName select)
        {
            if (card == null)
            {
                return false;
            }
            // The game is passed through so the snapshot can resolve keywords against game state.
            return card.hasKeyword(game, select);
        }

        [THHActionMethod(104018, "卡牌快照", "卡牌快照拥有标签")]
        [return: ActionNodeParam("值", false, false)]
        public static bool cardSnapshotHasTag(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card, [ActionNodeParam("标签", false, false)]CardTagName tag)
        {
            // A missing tag argument is treated like a missing snapshot and answers false.
            if (card == null || tag == null)
            {
                return false;
            }
            return card.hasTag(game, tag);
        }

        [THHActionMethod(104019, "卡牌快照", "获取卡牌快照标签列表")]
        [return: ActionNodeParam("标签列表", false, false)]
        public static string[] getCardSnapshotTagList(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {

            // A fresh empty array lets downstream collection nodes keep working on a null snapshot
            // instead of receiving null.
            if (card == null)
            {
                return new string[0];
            }
            return card.getTags(game);
        }

        [ObsoletedKeyMethod(104005, "卡牌快照", "获取卡牌快照属性")]
        [return: ActionNodeParam("值", false, false)]
        public static object getCardSnapshotProp(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card, [ActionNodeParam("属性名称", false, false)]string propName)
        {
            // The null-conditional call yields null for a missing snapshot; propName is forwarded
            // unchanged.
            return card?.getProp(game, propName);
        }

        [ObsoletedKeyMethod(104006, "卡牌快照", "获取卡牌快照花费")]
        [return: ActionNodeParam("值", false, false)]
        public static int getCardSnapshotCost(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            // The numeric readers return 0 for a missing snapshot, so a graph cannot tell a
            // missing card from one whose value is 0.
            if (card == null)
            {
                return 0;
            }
            return card.getCost(game);
        }

        [ObsoletedKeyMethod(104007, "卡牌快照", "获取卡牌快照攻击力")]
        [return: ActionNodeParam("值", false, false)]
        public static int getCardSnapshotAttack(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return 0;
            }
            return card.getAttack(game);
        }

        [ObsoletedKeyMethod(104008, "卡牌快照", "获取卡牌快照最大生命值")]
        [return: ActionNodeParam("值", false, false)]
        public static int getCardSnapshotMaxLife(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return 0;
            }
            // Maximum life comes from getLife, while the current-life node below uses
            // getCurrentLife; keep the two nodes pointed at different readers.
            return card.getLife(game);
        }

        [ObsoletedKeyMethod(104009, "卡牌快照", "获取卡牌快照当前生命值")]
        [return: ActionNodeParam("值", false, false)]
        public static int getCardSnapshotLife(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return 0;
            }
            return card.getCurrentLife(game);
        }

        [ObsoletedKeyMethod(104010, "卡牌快照", "获取卡牌快照拥有者")]
        [return: ActionNodeParam("玩家", false, false)]
        public static Player getCardSnapshotOwner([ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            // No game is needed here; the owner is read directly from the snapshot.
            return card?.owner;
        }

        [ObsoletedKeyMethod(104011, "卡牌快照", "获取卡牌快照护甲值")]
        [return: ActionNodeParam("值", false, false)]
        public static int getCardSnapshotArmor(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return 0;
            }
            return card.getArmor(game);
        }

        [ObsoletedKeyMethod(104012, "卡牌快照", "卡牌快照是否已蓄力")]
        [return: ActionNodeParam("已蓄力", false, false)]
        public static bool isCardSnapshotCharged(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return false;
            }
            // Charged state and charge level are separate reads; a null snapshot gives false here
            // and 0 in the level node.
            return card.isCharged(game);
        }

        [ObsoletedKeyMethod(104013, "卡牌快照", "获取卡牌快照蓄力层数")]
        [return: ActionNodeParam("蓄力层数", false, false)]
        public static int getCardSnapshotChargedLevel(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return 0;
            }
            return card.getChargedLevel(game);
        }

        [ObsoletedKeyMethod(104014, "卡牌快照", "卡牌快照具有宣言")]
        [return: ActionNodeParam("真值", false, false)]
        public static bool cardSnapshotHasBattlecry(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return false;
            }
            return card.hasBattlecry(game);
        }

        [ObsoletedKeyMethod(104015, "卡牌快照", "卡牌快照具有遗言")]
        [return: ActionNodeParam("真值", false, false)]
        public static bool cardSnapshotHasDeathrattle(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot card)
        {
            if (card == null)
            {
                return false;
            }
            return card.hasDeathRattle(game);
        }

        [THHActionMethod(104016, "卡牌", "卡牌快照是否是陷阱")]
        [return: ActionNodeParam("值", false, false)]
        public static bool cardSnapshotIsTrap(CardEngine game, [ActionNodeParam("卡牌快照", false, false)]CardSnapshot cardSnapshot)
        {
            // Same null guard as the other snapshot readers, under a different parameter name.
            if (cardSnapshot == null)
            {
                return false;
            }
            return cardSnapshot.isTrap(game);
        }

        [ObsoletedKeyMethod(111001, "集合运算", "创建集合")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array createArray([ActionNodeParam("元素", false, true)]object[] elements)
        {
            // A null element list becomes an empty array; otherwise the passed array itself is
            // returned, not a copy.
            if (elements == null)
            {
                return new object[0];
            }
            return elements;
        }

        [ObsoletedKeyMethod(111002, "集合运算", "向集合添加元素")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array addElementToArray([ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("元素", false, true)]object[] elements)
        {
            // A null target collection is treated as empty, so adding to nothing yields just the
            // new elements.
            if (array == null)
            {
                array = new object[0];
            }
            // The size is the old length plus the number of added elements: [a, b] plus [c] gives
            // length 3, with c copied to index 2 after a and b.
            object[] newArray = new object[array.Length + (elements != null ? elements.Length : 0)];
            Array.Copy(array, newArray, array.Length);
            if (elements == null)
            {
                // With no elements to add, the result is still a new array holding a copy of the
                // input.
                return newArray;
            }
            Array.Copy(elements, 0, newArray, array.Length, elements.Length);
            return newArray;
        }

        [Obsolete]
        [THHActionMethod(111003, "集合运算", "筛选（过时）", "筛选")]
        [return: ActionNodeParam("匹配的集合", false, false)]
        public static async Task<object[]> where(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("条件", false, false)]ControlInput condition, [ActionNodeParam("元素")]object element)
        {
            // A null collection gives an empty result; with no condition wired, the input array is
            // returned unchanged as if every element passed.
            if (array == null)
            {
                return new object[0];
            }
            if (condition == null)
            {
                return array;
            }
            // The element port is this node's own output; the condition sub-graph reads the
            // current element from it.
            ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
            // The condition's result is taken from the first value output of the node wired to the
            // condition input.
            ValueOutput resultPort = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
            List<object> result = new List<object>();
            // Element values go into a temporary variable-scope pool. The graph scope's pool index
            // is switched to it for the loop, then restored to the saved index once the pool is
            // returned.
            VariableScopesPool variableScopesPool = flow.CreateTempVariableScopesPool();
            int lastPoolIndex = flow.currentGraphScope.poolIndex;
            flow.currentGraphScope.poolIndex = variableScopesPool.poolIndex;
            foreach (object obj in array)
            {
                FlowScope flowScope = flow.EnterScope();
                // The scope is marked as looping before the condition runs, and its loop state is
                // read back afterwards to decide whether to stop.
                setScopeLooping(flowScope);
                flow.variableScopesPool.setValueWithoutCopy(elementPort, obj);
                await game.runActions(flow, condition);
                // The loop state is read before ExitScope, while the scope it was recorded on is
                // still entered.
                int continuedState = getScopeLoopState(flowScope);
                // The element port's value is copied between the loop scope and flow.currentScope,
                // and the condition result is read, before the scope is exited.
                flow.variableScopesPool.copyValueRecursive(flowScope, flow.currentScope, elementPort);
                bool conditionResult = flow.getValue<bool>(resultPort);
                flow.ExitScope();
                // A loop state of 2 stops the filter before the current element is added, even if
                // its condition was true; elements already kept are still returned.
                if (continuedState == 2)
                {
                    break;
                }
                if (!conditionResult)
                {
                    continue;
                }
                // Kept elements keep their input order: [1, 2, 3] with an "is odd" condition gives
                // [1, 3].
                result.Add(obj);
            }
            // Restoring happens only after the loop, so the temporary pool stays selected for
            // every element's evaluation.
            variableScopesPool.ReturnTempVariableScopesPool();
            flow.currentGraphScope.poolIndex = lastPoolIndex;
            return result.ToArray();
        }

        [ObsoletedKeyMethod(111004, "集合运算", "获取元素数量")]
        [return: ActionNodeParam("数量", false, false)]
        public static int getCount([ActionNodeParam("集合", false, false)]object[] collection)
        {
            if (collection == null)
            {
                return 0;
            }
            return collection.Length;
        }

        [ObsoletedKeyMethod(111005, "集合运算", "包含")]
        [return: ActionNodeParam("是否包含元素", false, false)]
        public static bool contains([ActionNodeParam("集合", false, false)]object[] collection, [ActionNodeParam("元素", false, false)]object element)
        {
            if (collection == null)
            {
                return false;
            }
            return collection.Contains(element, GraphTypeHelper.graphEqualityComparer);
        }

        [Obsolete]
        [THHActionMethod(111006, "集合运算", "排序（过时）", "排序")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array orderBy(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("降序", false, false)]bool descending, [ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("排序依据", false, false)]ControlInput condition, [ActionNodeParam("元素")]object element)
        {
            // Same null handling as the filter: null gives an empty array, and a missing key
            // sub-graph returns the input order unchanged.
            if (array == null)
            {
                return new object[0];
            }
            if (condition == null)
            {
                return array;
            }
            ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
            // The sort key is the first value output of the node wired to the key input.
            ValueOutput resultPort = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
            if (!descending)
            {
                // Each key evaluation swaps in its own temporary pool, enters a scope, writes the
                // element, runs the key actions and reads the key before exiting and restoring the
                // pool index. Keys are compared by the default comparer, so they must be mutually
                // comparable, such as all ints.
                return array.OrderBy((obj) =>
                {
                    VariableScopesPool variableScopesPool = flow.CreateTempVariableScopesPool();
                    int lastPoolIndex = flow.currentGraphScope.poolIndex;
                    flow.currentGraphScope.poolIndex = variableScopesPool.poolIndex;
                    flow.EnterScope();
                    flow.variableScopesPool.setValueWithoutCopy(elementPort, obj);
                    game.runActions(flow, condition);  // 警告：内部不要有Async，否则会切换线程而导致EnterScope失效
                    object result = flow.getValue(resultPort);
                    flow.ExitScope();
                    variableScopesPool.ReturnTempVariableScopesPool();
                    flow.currentGraphScope.poolIndex = lastPoolIndex;
                    return result;
                }).ToArray();
            }
            // The descending branch repeats the key lambda unchanged; keep the two lambdas in step
            // when editing either.
            return array.OrderByDescending((obj) =>
            {
                VariableScopesPool variableScopesPool = flow.CreateTempVariableScopesPool();
                int lastPoolIndex = flow.currentGraphScope.poolIndex;
                flow.currentGraphScope.poolIndex = variableScopesPool.poolIndex;
                flow.EnterScope();
                flow.variableScopesPool.setValueWithoutCopy(elementPort, obj);
                game.runActions(flow, condition);  // 警告：内部不要有Async，否则会切换线程而导致EnterScope失效
                object result = flow.getValue(resultPort);
                flow.ExitScope();
                variableScopesPool.ReturnTempVariableScopesPool();
                flow.currentGraphScope.poolIndex = lastPoolIndex;
                return result;
            }).ToArray();
        }

        [ObsoletedKeyMethod(111013, "集合运算", "排序")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array orderBy(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("降序", false, false)]bool descending, [ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("排序依据", false, false)]NodeValueRef<object> condition, [ActionNodeParam("元素")]object element)
        {
            if (array == null)
            {
                return new object[0];
            }
            // A key reference without an output port counts as no key and returns the input
            // unchanged.
            if (condition == null || condition.outputPort == null)
            {
                return array;
            }
            ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
            if (!descending)
            {
                // Here the key is read by evaluating the referenced output and blocking on its
                // task with Result, without entering a new flow scope. OrderBy is stable, so equal
                // keys keep input order: keys 2, 1, 2 for a, b, c give b, a, c.
                return array.OrderBy((obj) =>
                {
                    VariableScopesPool variableScopesPool = flow.CreateTempVariableScopesPool();
                    int lastPoolIndex = flow.currentGraphScope.poolIndex;
                    flow.currentGraphScope.poolIndex = variableScopesPool.poolIndex;
                    flow.variableScopesPool.setValueWithoutCopy(elementPort, obj);
                    object result = condition.getValue(flow).Result;
                    variableScopesPool.ReturnTempVariableScopesPool();
                    flow.currentGraphScope.poolIndex = lastPoolIndex;
                    return result;
                }).ToArray();
            }
            // This mirrors the ascending lambda; with keys 2, 1, 2 for a, b, c it gives a, c, b.
            return array.OrderByDescending((obj) =>
            {
                VariableScopesPool variableScopesPool = flow.CreateTempVariableScopesPool();
                int lastPoolIndex = flow.currentGraphScope.poolIndex;
                flow.currentGraphScope.poolIndex = variableScopesPool.poolIndex;
                flow.variableScopesPool.setValueWithoutCopy(elementPort, obj);
                object result = condition.getValue(flow).Result;
                variableScopesPool.ReturnTempVariableScopesPool();
                flow.currentGraphScope.poolIndex = lastPoolIndex;
                return result;
            }).ToArray();
        }

        [ObsoletedKeyMethod(111007, "集合运算", "获取第X个元素")]
        [return: ActionNodeParam("元素", false, false)]
        public static object getElementByIndex([ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("元素位置", false, false)]int index)
        {
            // Bounds are checked so a bad index yields null instead of an exception, for example
            // index 3 or -1 on a 3-element array.
            if (array != null && index >= 0 && index < array.Length)
            {
                return array[index];
            }
            return null;
        }

        [ObsoletedKeyMethod(211001, "集合运算", "遍历")]
        public static async Task foreachAction(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("动作", false, false)]ControlInput action, [ActionNodeParam("元素")]object element)
        {
            // A null collection or a missing action makes the node do nothing.
            if (array == null)
            {
                return;
            }
            if (action == null)
            {
                return;
            }
            var elementPort = node.getOutputPort<ValueOutput>("element");
            foreach (object obj in array)
            {
                FlowScope flowScope = flow.EnterScope();
                setScopeLooping(flowScope);
                // Unlike the filter, the element is stored with flow.setValue and no temporary
                // pool is swapped in.
                flow.setValue(elementPort, obj, null);
                await game.runActions(flow, action);
                int continuedState = getScopeLoopState(flowScope);
                flow.ExitScope();
                // State 2 breaks after the current element's actions have already run, and the
                // remaining elements are skipped.
                if (continuedState == 2)
                {
                    break;
                }
            }
        }

        [ObsoletedKeyMethod(111008, "集合运算", "获取集合中的随机元素")]
        [return: ActionNodeParam("元素", false, false)]
        public static object getRandomElement(CardEngine game, [ActionNodeParam("集合", false, false)]object[] collection)
        {
            // A null or empty collection gives null.
            if (collection == null || collection.Length == 0)
            {
                return null;
            }
            if (collection.Length == 1)
            {
                // A single element is returned without calling game.randomInt, so no random draw
                // is made.
                return collection[0];
            }
            // The bounds passed are the first and last valid index, for example 0 and 4 for five
            // elements.
            return collection[game.randomInt(0, collection.Length - 1)];
        }

        [ObsoletedKeyMethod(111009, "集合运算", "反转集合")]
        [return: ActionNodeParam("集合", false, false)]
        public static object[] reverseCollection([ActionNodeParam("集合", false, false)]object[] array)
        {
            if (array == null)
            {
                // Null passes through as null, unlike the filter and sort nodes, which return an
                // empty array.
                return null;
            }
            // The result is a new array; the input keeps its original order.
            return array.Reverse().ToArray();
        }

        [ObsoletedKeyMethod(111010, "集合运算", "集合去重")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array distinct([ActionNodeParam("集合", false, false)]object[] array)
        {
            if (array == null)
            {
                return null;
            }
            // Duplicates are found with graphEqualityComparer, the same comparer used by contains,
            // except, union and intersect, so all of them agree on what counts as equal.
            return array.Distinct(GraphTypeHelper.graphEqualityComparer).ToArray();
        }

        [ObsoletedKeyMethod(111011, "集合运算", "集合相减", "Except")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array except([ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("减去的集合", false, false)]object[] excepted)
        {
            // A null source gives null; a null subtrahend returns the source array itself,
            // duplicates included.
            if (array == null)
            {
                return null;
            }
            if (excepted == null)
            {
                return array;
            }
            // Except has set semantics, so duplicates in the source are also dropped: [a, a, b]
            // minus [b] gives [a].
            return array.Except(excepted, GraphTypeHelper.graphEqualityComparer).ToArray();
        }

        [THHActionMethod(111014, "集合运算", "求和")]
        [return: ActionNodeParam("和", false, false)]
        public static int sum([ActionNodeParam("集合", false, false)]object[] array)
        {
            if (array == null)
            {
                return 0;
            }
            // Only elements stored as boxed int are counted; strings, floats, longs and nulls are
            // skipped, so [3, "x", 5] sums to 8.
            var intValues = array.OfType<int>();
            return intValues.Count() > 0 ? intValues.Sum() : 0;
        }

        [THHActionMethod(111015, "集合运算", "获取最小值")]
        [return: ActionNodeParam("最小值", false, false)]
        public static int min([ActionNodeParam("集合", false, false)]object[] array)
        {
            if (array == null)
            {
                return 0;
            }
            var intValues = array.OfType<int>();
            // The count check matters here because Min on an empty sequence throws; an array with
            // no ints returns 0 instead.
            return intValues.Count() > 0 ? intValues.Min() : 0;
        }

        [THHActionMethod(111016, "集合运算", "获取最大值")]
        [return: ActionNodeParam("最大值", false, false)]
        public static int max([ActionNodeParam("集合", false, false)]object[] array)
        {
            if (array == null)
            {
                return 0;
            }
            var intValues = array.OfType<int>();
            // This uses the same guard as min: [3, "x", 5] gives 5, and an array with no ints
            // gives 0.
            return intValues.Count() > 0 ? intValues.Max() : 0;
        }

        [THHActionMethod(111017, "集合运算", "获取平均值")]
        [return: ActionNodeParam("平均值", false, false)]
        public static int average([ActionNodeParam("集合", false, false)]object[] array)
        {
            if (array == null)
            {
                return 0;
            }
            var intValues = array.OfType<int>();
            // Average is a double truncated toward zero by the cast, so [1, 2] gives 1 and [-1,
            // -2] gives -1.
            return intValues.Count() > 0 ? (int)intValues.Average() : 0;
        }

        [THHActionMethod(111018, "集合运算", "集合相加")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array concat([ActionNodeParam("集合", false, false)]object[] first, [ActionNodeParam("相加的集合", false, false)]object[] second)
        {
            if (first == null || second == null)
            {
                // If either side is null, the other array itself is returned, not a copy; if both
                // are null the result is an empty array.
                return first ?? second ?? new object[0];
            }
            // Concatenation keeps duplicates and order: [a, b] plus [b] gives [a, b, b].
            return first.Concat(second).ToArray();
        }

        [THHActionMethod(111019, "集合运算", "获取并集")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array union([ActionNodeParam("集合A", false, false)]object[] first, [ActionNodeParam("集合B", false, false)]object[] second)
        {
            if (first == null || second == null)
            {
                return first ?? second ?? new object[0];
            }
            // Union removes duplicates across both inputs: [a, b] and [b, c] give [a, b, c].
            return first.Union(second, GraphTypeHelper.graphEqualityComparer).ToArray();
        }

        [THHActionMethod(111020, "集合运算", "获取交集")]
        [return: ActionNodeParam("集合", false, false)]
        public static Array intersect([ActionNodeParam("集合A", false, false)]object[] first, [ActionNodeParam("集合B", false, false)]object[] second)
        {
            if (first == null || second == null)
            {
                return new object[0];
            }
            // The intersection keeps elements of the first array that also appear in the second,
            // without repeats: [a, b, b] and [b, c] give [b].
            return first.Intersect(second, GraphTypeHelper.graphEqualityComparer).ToArray();
        }
        
        [THHActionMethod(111021, "集合运算", "是否是某集合的子集")]
        [return: ActionNodeParam("是否是子集", false, false)]
        public static bool isSubset([ActionNodeParam("集合", false, false)]object[] set, [ActionNodeParam("子集", false, false)]object[] subset)
        {
            // A null subset counts as a subset of anything, including a null set, while a non-null
            // subset of a null set does not.
            if (subset == null)
            {
                return true;
            }
            if (set == null)
            {
                return false;
            }
            return set.isSubset(subset);
        }

        ///<summary>
        /// 集合中是否所有元素都满足条件
        ///</summary>
        [THHActionMethod(111022, "集合运算", "是否所有元素都满足条件")]
        [return: ActionNodeParam("真值", false, false)]
        public static bool all(Flow flow, ActionNode node, [ActionNodeParam("集合", false, false)]object[] array, [ActionNodeParam("条件", false, false)]NodeValueRef<bool> condition, [ActionNodeParam("元素")]object element)
        {
            // A null collection or an unconnected condition answers false, whereas an empty
            // non-null collection answers true because All over no elements is true.
            if (array == null || condition?.outputPort == null)
            {
                return false;
            }
            ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
            return array.All((obj) =>
            {
                // Each element gets its own scope and is written to the element port before the
                // condition is evaluated and waited on with Result. All stops at the first false,
                // so later elements are not evaluated.
                flow.EnterScope();
                flow.setValue(elementPort, obj, null);
                bool result = condition.getValue(flow).Result;
                flow.ExitScope();
                return result;
            });
        }
    }

    /*
     * Exposes static operations for the card game's effect editor graph: each method carries a numeric
     * key, a category and a label, and its parameters carry ANP attributes that name the node's ports.
     * The collection operations read object arrays and return new arrays, mostly turning a null input
     * into an empty result. The per-element operations (any, takeWhile, skipWhile, select) evaluate a
     * connected value graph once per element: they enter a flow scope, write the element to the node's
     * "element" output port, read the condition or selector synchronously, and exit the scope. The
     * effect and event operations query or fire effects through CardEngine and read the event history
     * kept in game.triggers.
     */
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// Reports whether at least one element makes the connected condition true, evaluating the
        /// condition graph with each element bound to this node's "element" port.
        /// </summary>
        [THHActionMethod(111023, "集合运算", "是否有任意元素满足条件")]
        [return: ANP("真值")]
        public static bool any(
            Flow flow, ActionNode node,
            [ANP("集合")] object[] array,
            [ANP("条件")] NodeValueRef<bool> condition,
            [ANP("元素", false, false, true)] object element)
        {
            // A missing array or an unconnected condition gives false, the same answer Any gives
            // for an empty set.
            if (array == null || condition?.outputPort == null) return false;
            var elementPort = node.getOutputPort<ValueOutput>("element");
            // Any stops at the first true result, so later elements are never written to the port
            // or evaluated.
            return array.Any(obj =>
            {
                // The scope wraps one evaluation, so the element written for this pass lives only
                // for this pass. EnterScope and ExitScope must stay paired around setValue and
                // getValue.
                flow.EnterScope();
                flow.setValue(elementPort, obj);
                // Result blocks until the condition's task finishes, because the LINQ predicate
                // must return a plain bool.
                var res = condition.getValue(flow).Result;
                flow.ExitScope();
                return res;
            });
        }

        [THHActionMethod(111024, "集合运算", "获取第一个元素")]
        [return: ANP("元素")]
        public static object first(
            [ANP("集合")] object[] array)
        {
            if (array == null) return null;
            return array.FirstOrDefault();
        }

        [THHActionMethod(111025, "集合运算", "获取最后一个元素")]
        [return: ANP("元素")]
        public static object last(
            [ANP("集合")] object[] array)
        {
            if (array == null) return null;
            return array.LastOrDefault();
        }

        /// <summary>
        /// Take clamps the count. With five elements, a count of 8 returns all five, and a count of
        /// 0 or less returns an empty array.
        /// </summary>
        [THHActionMethod(111026, "集合运算", "获取集合内前X个元素")]
        [return: ANP("集合")]
        public static Array take(
            [ANP("集合")] object[] array,
            [ANP("数量X")] int count)
        {
            if (array == null) return Array.Empty<object>();
            return array.Take(count).ToArray();
        }

        /// <summary>
        /// Skip also clamps. With five elements, a count of 2 returns the last three, a count of 8
        /// returns none, and a count of 0 or less returns all five.
        /// </summary>
        [THHActionMethod(111027, "集合运算", "获取集合内前X个元素之外的元素")]
        [return: ANP("集合")]
        public static Array skip(
            [ANP("集合")] object[] array,
            [ANP("数量X")] int count)
        {
            if (array == null) return Array.Empty<object>();
            return array.Skip(count).ToArray();
        }

        [THHActionMethod(111028, "集合运算", "获取集合内的随机X个元素")]
        [return: ANP("集合")]
        public static Array randomTake(
            CardEngine game,
            [ANP("集合")] object[] array,
            [ANP("数量X")] int count)
        {
            // Only a null array is handled here; picking the elements is left to the randomTake
            // extension, which is given the game.
            if (array == null) return Array.Empty<object>();
            return array.randomTake(game, count).ToArray();
        }

        [THHActionMethod(111029, "集合运算", "获取集合内元素直到条件不成立")]
        [return: ANP("集合")]
        public static Array takeWhile(
            CardEngine game, Flow flow, ActionNode node,
            [ANP("集合")] object[] array,
            [ANP("条件")] NodeValueRef<bool> condition,
            [ANP("元素", false, false, true)] object element)
        {
            if (array == null) return Array.Empty<object>();
            // An unconnected condition returns the input array instance itself, not a copy, so
            // callers share it with the source.
            if (condition?.outputPort == null) return array;
            var elementPort = node.getOutputPort<ValueOutput>("element");
            // Evaluation stops at the first false. For conditions true, true, false, true, only
            // the first two elements are returned and the fourth is never evaluated.
            return array.TakeWhile(obj =>
            {
                flow.EnterScope();
                flow.setValue(elementPort, obj);
                var res = condition.getValue(flow).Result;
                flow.ExitScope();
                return res;
            }).ToArray();
        }

        [THHActionMethod(111030, "集合运算", "条件不成立后获取剩余元素")]
        [return: ANP("集合")]
        public static Array skipWhile(
            CardEngine game, Flow flow, ActionNode node,
            [ANP("集合")] object[] array,
            [ANP("条件")] NodeValueRef<bool> condition,
            [ANP("元素", false, false, true)] object element)
        {
            if (array == null) return Array.Empty<object>();
            // As in takeWhile, an unconnected condition returns the same array instance unchanged.
            if (condition?.outputPort == null) return array;
            var elementPort = node.getOutputPort<ValueOutput>("element");
            // The condition is evaluated only until its first false. For results true, false,
            // true, the last two elements are returned and the third element is never tested.
            return array.SkipWhile(obj =>
            {
                flow.EnterScope();
                flow.setValue(elementPort, obj);
                var res = condition.getValue(flow).Result;
                flow.ExitScope();
                return res;
            }).ToArray();
        }

        [THHActionMethod(111031, "集合运算", "获取集合内所有元素的某项属性")]
        [return: ANP("集合")]
        public static Array select(
            Flow flow, ActionNode node,
            [ANP("集合")] object[] array,
            [ANP("选择的属性")] NodeValueRef<object> selector,
            [ANP("元素", false, false, true)] object element)
        {
            // Unlike takeWhile and skipWhile, an unconnected selector gives an empty array rather
            // than the input.
            if (array == null || selector?.outputPort == null) return Array.Empty<object>();
            var elementPort = node.getOutputPort<ValueOutput>("element");
            // Each element maps to exactly one selected value, so the output has the input's
            // length and order.
            return array.Select(obj =>
            {
                flow.EnterScope();
                flow.setValue(elementPort, obj);
                var res = selector.getValue(flow).Result;
                flow.ExitScope();
                return res;
            }).ToArray();
        }

        [THHActionMethod(111032, "集合运算", "打乱集合内元素顺序")]
        [return: ANP("集合")]
        public static Array randomize(
            CardEngine game,
            [ANP("集合")] object[] array)
        {
            // The order comes from the shuffle extension, which is given the game. A null input
            // gives an empty array.
            if (array == null) return Array.Empty<object>();
            return array.shuffle(game).ToArray();
        }

        [THHActionMethod(111033, "集合运算", "集合内容是否相同")]
        [return: ANP("真值")]
        public static bool contentEquals(
            CardEngine game,
            [ANP("忽略顺序")] bool ignoreOrder,
            [ANP("集合A")] object[] arrayA,
            [ANP("集合B")] object[] arrayB)
        {
            // Two null sets count as equal, and exactly one null set counts as unequal, before any
            // element is compared.
            if (arrayA == null && arrayB == null) return true;
            if (arrayA == null || arrayB == null) return false;
            // With order kept, SequenceEqual compares element pairs by Equals. With order ignored,
            // the lengths must match and arrayA must pass the isSubset extension against arrayB.
            if (!ignoreOrder) return arrayA.SequenceEqual(arrayB);
            else return arrayA.Count() == arrayB.Count() && arrayA.isSubset(arrayB);
        }

        [THHActionMethod(111034, "集合运算", "获取元素在集合中的位置")]
        [return: ANP("元素位置")]
        public static int indexOf(
            Flow flow, ActionNode node,
            [ANP("集合")] System.Array array,
            [ANP("元素")] object element)
        {
            // A null element short-circuits to -1. Otherwise Array.IndexOf compares with Equals
            // and also gives -1 when nothing matches.
            if (array == null || element == null) return -1;
            return Array.IndexOf(array, element);
        }

        [THHActionMethod(111035, "集合运算", "合并多个集合")]
        [return: ANP("合并的集合")]
        public static object[] merge(
            [ANP("多个集合")] System.Array[] collections)
        {
            // Unlike most operations here, a null list of collections gives null rather than an
            // empty array.
            if (collections == null) return null;
            var list = new List<object>();
            // The inner arrays are flattened in the order given. Merging [a, b] and [c] gives [a,
            // b, c].
            foreach (var array in collections)
            {
                foreach (var obj in array)
                {
                    list.Add(obj);
                }
            }
            return list.ToArray();
        }

        [THHActionMethod(111036, "集合运算", "转换集合类型")]
        [return: ANP("特定类型的集合")]
        public static System.Array castCollectionType(
            [ANP("集合")] System.Array array,
            [ANP("类型", true)] TypeName typeName)
        {
            // A null array, a null type name, or a name that GraphTypes cannot resolve all give
            // null.
            if (array == null || typeName == null) return null;
            var type = GraphTypes.getTypeByName(typeName);
            if (type == null) return null;
            // The result is typed to the resolved type and has the input's length, so every
            // element keeps its index.
            var result = Array.CreateInstance(type, array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                var element = array.GetValue(i);
                // Null elements, and elements whose type cannot be assigned to the target type,
                // keep the array's default value. Casting [x, "s", y] to x's type gives [x, null,
                // y]; for a value type the gap is the type's zero value.
                if (element == null) continue;
                var elemType = element.GetType();
                if (type.IsAssignableFrom(elemType))
                {
                    result.SetValue(element, i);
                }
            }
            return result;
        }

        [ObsoletedKeyMethod(107001, "效果", "该效果")]
        [return: ANP("效果")]
        public static Effect thisEffect(
            Effect effect)
        {
            // Returns the effect handed in by the caller unchanged.
            return effect;
        }

        [ObsoletedKeyMethod(107002, "效果", "效果具有标签")]
        public static bool effectHasTag(
            [ANP("效果")] Effect effect,
            [ANP("效果标签")] EffectTag tag)
        {
            if (tag == null) return false;
            // Only GeneratedEffect instances are asked about tags; any other effect, and a null
            // tag, gives false.
            if (effect is GeneratedEffect ge)
            {
                return ge.hasTag(tag);
            }
            return false;
        }

        [ObsoletedKeyMethod(107003, "效果", "获取效果属性")]
        public static object getEffectProp(
            [ANP("效果")] Effect effect,
            [ANP("属性名称")] string propName)
        {
            // A property is read only from a GeneratedEffect. Any other effect gives null, and
            // propName is passed through as is.
            if (effect is GeneratedEffect ge)
            {
                return ge.getProp(propName);
            }
            return null;
        }

        [ObsoletedKeyMethod(107004, "效果", "获取卡牌的所有效果")]
        [return: ANP("效果集合")]
        public static Effect[] getAllCardEffects(
            CardEngine game,
            [ANP("卡牌")] Card card)
        {
            if (card == null) return Array.Empty<Effect>();
            var list = new List<Effect>();
            // A silenced card loses its definition's effects, but its buffs' effects are still
            // added. The list holds definition effects first, then each buff's effects in getBuffs
            // order.
            if (!THHCard.isSilenced(card, game))
            {
                list.AddRange(card.define.getEffects());
            }
            foreach (var buff in card.getBuffs())
            {
                list.AddRange(buff.getEffects());
            }
            return list.ToArray();
        }

        [ObsoletedKeyMethod(107005, "效果", "获取增益的所有效果")]
        [return: ANP("效果集合")]
        public static Effect[] getAllBuffEffects(
            [ANP("增益")] Buff buff)
        {
            if (buff == null) return Array.Empty<Effect>();
            // ToArray hands the caller a new array, so changing the result does not change the
            // buff's own sequence.
            return buff.getEffects().ToArray();
        }

        [ObsoletedKeyMethod(107006, "效果", "获取卡牌定义的所有效果")]
        [return: ANP("效果集合")]
        public static Effect[] getAllCardDefineEffects(
            [ANP("卡牌定义")] CardDefine cardDefine)
        {
            if (cardDefine == null) return Array.Empty<Effect>();
            return cardDefine.getEffects().ToArray();
        }

        [THHActionMethod(107007, "效果", "获取效果的合法使用目标")]
        [return: ANP("合法目标集合")]
        public static Card[] getAllLegalEffectTargets(
            CardEngine game,
            [ANP("效果")] Effect effect,
            [ANP("源卡牌")] Card source,
            [ANP("增益")] Buff buff,
            [ANP("已选卡牌")] Card[] selectedTargets)
        {
            // Only the effect and the source are required; buff and selectedTargets are passed on
            // even when null.
            if (effect == null || source == null) return Array.Empty<Card>();
            return effect.getAvaliableTargets(game, source, buff, selectedTargets);
        }

        [THHActionMethod(107008, "效果", "效果类型判断")]
        [return: ANP("真值")]
        public static bool checkEffectType(
            [ANP("效果")] Effect effect,
            [ANP("效果类型", true)] EffectType type)
        {
            if (effect == null) return false;
            // The type checks run in this order and the first match decides. An effect that
            // matches none of them gives false for every EffectType.
            if (effect is GeneratedAura)
            {
                return type == EffectType.Aura;
            }
            if (effect is GeneratedEventEffect)
            {
                return type == EffectType.Event;
            }
            if (effect is GeneratedActiveEffect)
            {
                return type == EffectType.Active;
            }
            if (effect is GeneratedPassiveEffect)
            {
                return type == EffectType.Passive;
            }
            return false;
        }

        [THHActionMethod(107009, "效果", "获取效果所属卡牌定义或增益定义")]
        public static void getEffectCardDefineOrBuffDefine(
            CardEngine game,
            [ANP("效果")] Effect effect,
            [ANP("卡牌定义")] out CardDefine cardDefine,
            [ANP("增益定义")] out BuffDefine buffDefine,
            [ANP("属于卡牌定义")] out bool isCardDefine)
        {
            if (effect == null)
            {
                cardDefine = null;
                buffDefine = null;
                isCardDefine = false;
                return;
            }

            // A set card definition reference wins. The buff reference is looked up only when the
            // card reference is default, and isCardDefine is true only on the card branch.
            if (effect.cardDefineRef != default)
            {
                cardDefine = game.getDefine(effect.cardDefineRef);
                buffDefine = null;
                isCardDefine = true;
            }
            else if (effect.buffDefineRef != default)
            {
                cardDefine = null;
                buffDefine = game.getBuffDefine(effect.buffDefineRef);
                isCardDefine = false;
            }
            else
            {
                cardDefine = null;
                buffDefine = null;
                isCardDefine = false;
            }
        }

        [THHActionMethod(107010, "效果", "事件效果类型判断")]
        [return: ANP("真值")]
        public static bool checkEventEffectType(
            [ANP("效果")] Effect effect,
            [ANP("事件类型", true)] EventTriggerTime triggerTime)
        {
            if (effect == null || triggerTime == null) return false;

            // Only event effects have an event entry; any other effect, or one without an entry,
            // gives false.
            if (effect is not GeneratedEventEffect eff) return false;
            if (eff.eventEntry == null) return false;
            return eff.eventEntry.triggerTime == triggerTime;
        }

        [THHActionMethod(207001, "效果", "发动效果")]
        public static async Task triggerEffect(
            Flow flow, ActionNode node,
            CardEngine game,
            [ANP("卡牌")] Card card,
            [ANP("增益")] Buff buff,
            [ANP("效果")] Effect effect,
            [ANP("事件")] EventArg eventArg,
            [ANP("目标卡牌集合")] Card[] targets,
            [ANP("忽略触发条件")] bool ignoreTriggerCondition,
            [ANP("发动效果事件", false, false, true)]
            [NodeParamEventType(typeof(EffectTriggerEventDefine))] EventArg outEvent)
        {
            // Even when nothing is triggered, the output port is set, here to null.
            if (effect == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return;
            }
            // ignoreTriggerCondition chooses between doEvent and doEventIfValid. Both receive the
            // same card, buff, effect, event and targets.
            if (ignoreTriggerCondition)
            {
                outEvent = await EffectTriggerEventDefine.doEvent(game, card, buff, effect, eventArg, targets);
            }
            else
            {
                outEvent = await EffectTriggerEventDefine.doEventIfValid(game, card, buff, effect, eventArg, targets);
            }

            // Assigning to the outEvent parameter does not reach the graph, so the result is
            // published only through setOutParam on the port of the same name.
            setOutParam(flow, node, nameof(outEvent), outEvent);
        }

        [Obsolete]
        [ObsoletedKeyMethod(109002, "事件记录", "获取事件记录变量")]
        [return: ANP("值")]
        public static object getRecordVariable(
            CardEngine game,
            [ANP("事件记录")] EventRecord record,
            [ANP("变量名")] EventVarName varName)
        {
            if (record == null) return null;
            object var = record.getVar(varName);
            // A CardState variable is not returned raw. A snapshot of its card is rolled back by
            // revertChanges to the recorded stateIndex, so the caller gets that snapshot rather
            // than the live card.
            if (var is CardState cardState)
            {
                var card = cardState.card;
                var snapshot = game.snapshotCard(card);
                game.triggers.revertChanges(snapshot, cardState.stateIndex);
                return snapshot;
            }
            return var;
        }

        [Obsolete]
        [THHActionMethod(109009, "事件记录", "转换事件记录类型")]
        [return: ANP("事件记录")]
        public static EventRecord castEventRecordType(
            [ANP("事件记录")] EventRecord eventRecord,
            [ANP("事件类型", true)] EventReference eventReference)
        {
            if (eventRecord == null || eventReference == null) return null;
            var def = eventRecord.eventArg.define;
            // A record matches only when both the card pool id and the event name agree. Unlike
            // castEventType, there is no wildcard reference here.
            if (def.cardPoolId != eventReference.cardPoolId ||
                def.eventName != eventReference.eventName)
            {
                return null;
            }
            return eventRecord;
        }

        [Obsolete]
        [ObsoletedKeyMethod(109003, "事件记录", "事件记录类型判断")]
        [return: ANP("真值")]
        public static bool checkEventRecordType(
            CardEngine game,
            [ANP("事件记录")] EventRecord evt,
            [ANP("事件类型", true)] EventReference argRef)
        {
            if (evt == null || argRef == null) return false;
            var def = evt.eventArg.define;
            // Uses the same pool-and-name comparison as castEventRecordType, but returns a bool
            // instead of the record.
            if (def.cardPoolId == argRef.cardPoolId &&
                def.eventName == argRef.eventName)
                return true;
            return false;
        }

        [Obsolete]
        [ObsoletedKeyMethod(109004, "事件记录", "获取本局游戏事件记录")]
        [return: ANP("事件记录集合")]
        public static EventRecord[] getEventRecordsThisGame(
            CardEngine game)
        {
            return game.triggers.getEventRecords(false, false).ToArray();
        }

        [Obsolete]
        [ObsoletedKeyMethod(109005, "事件记录", "获取本回合事件记录")]
        [return: ANP("事件记录集合")]
        public static EventRecord[] getEventRecordsThisTurn(
            CardEngine game)
        {
            // Delegates to the turn-range walk below with both bounds set to 0.
            return getEventRecordsInTurnsBefore(game, 0, 0);
        }

        [Obsolete]
        [ObsoletedKeyMethod(109006, "事件记录", "获取前X-Y回合内的事件记录")]
        [return: ANP("事件记录集合")]
        public static EventRecord[] getEventRecordsInTurnsBefore(
            CardEngine game,
            [ANP("前X回合开始")] int farther, [ANP("前Y回合结束")] int nearer)
        {
            var records = game.triggers.getEventRecords(false, false);
            var result = new List<EventRecord>();
            var curTurn = 0;
            // Walks from the newest record to the oldest. curTurn counts how many turn-start
            // records have been passed so far.
            for (int i = records.Length - 1; i >= 0; i--)
            {
                var record = records[i];
                // A record is kept while curTurn is between nearer and farther. Inserting at index 0
                // keeps the result in oldest-first order. With nearer 1, the records newer than the
                // latest turn-start record, and that record itself, are left out.
                if (curTurn >= nearer && curTurn <= farther)
                {
                    result.Insert(0, record);
                }
                // The walk ends at the first record reached after curTurn has passed farther.
                if (curTurn > farther)
                {
                    break;
                }
                var def = record.eventArg.define;
                // The count goes up after the record has been kept, so a turn-start record is
                // judged with the count of the newer records that come after it.
                if (def is TurnStartEventDefine _)
                {
                    curTurn++;
                }
            }
            return result.ToArray();
        }

        [Obsolete]
        [ObsoletedKeyMethod(109007, "事件记录", "获取卡牌在某事件时的快照")]
        [return: ANP("卡牌快照")]
        public static CardSnapshot getSnapshotOfCardAfterEvent(
            CardEngine game,
            [ANP("卡牌")] Card card,
            [ANP("事件记录")] EventRecord record)
        {
            if (card == null || record == null) return null;
            // Null arguments give null. Otherwise the snapshot is found from the record's event
            // argument.
            return game.getCardSnapshotAfterEvent(card, record.eventArg);
        }

        [ObsoletedKeyMethod(108001, "事件", "当前事件")]
        [return: ANP("事件")]
        public static EventArg thisEvent(EventArg eventArg)
        {
            // Returns the event handed in by the caller unchanged.
            return eventArg;
        }

        [ObsoletedKeyMethod(108002, "事件", "获取变量", "GetVariable")]
        [return: ANP("值")]
        public static object getVariable(
            [ANP("事件")] EventArg eventArg,
            [ANP("变量名")] EventVarName varName)
        {
            // A null event or a null variable name gives null without a lookup.
            if (eventArg == null || varName == null) return null;
            return eventArg.getVar(varName);
        }

        [THHActionMethod(108003, "事件", "转换事件类型")]
        [return: ANP("事件")]
        public static EventArg castEventType(
            [ANP("事件")] EventArg eventArg,
            [ANP("事件类型", true)] EventReference eventReference)
        {
            if (eventArg == null) return null;
            // A missing reference or EventReference.ANY passes any event through unchanged.
            // Otherwise the card pool id and event name must both match, and a mismatch gives
            // null.
            if (eventReference == null || eventReference == EventReference.ANY)
            {
                return eventArg;
            }
            var def = eventArg.define;
            if (def.cardPoolId != eventReference.cardPoolId ||
                def.eventName != eventReference.eventName)
            {
                return null;
            }
            return eventArg;
        }
    }

    /*
     * Exposes game-event and key-value map operations as editor nodes, identified by the numeric keys
     * in their attributes, for visual effect graphs. The event nodes read or change an EventArg handed
     * in by the graph: they cancel it, rewrite variables through THHEvent.changeEventVar, get and set
     * its repeat count, and walk its parent and child links. They also query the engine's recorded
     * event history, snapshots and turn count. The map nodes create, change and read a GraphMap, and
     * most change nodes return the same map so they can be chained.
     */
    public static partial class EffectEditorLibrary
    {
        [EventNode(typeof(SetEventVarEventDefine))]
        [ObsoletedKeyMethod(208001, "事件", "设置变量", "SetVariable")]
        public static void setVariable(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("变量名")]EventVarName varName, [ActionNodeParam("值")]object value)
        {
            // A missing event or variable name makes the node do nothing. The value itself may be
            // null and is passed on unchanged.
            if (eventArg == null || varName == null)
            {
                return;
            }
            // The write goes through THHEvent.changeEventVar rather than being set on eventArg
            // directly, so the engine sees the change.
            THHEvent.changeEventVar(eventArg, game, varName, value);
        }

        [ObsoletedKeyMethod(208002, "事件", "阻止事件")]
        public static void stopEvent([ActionNodeParam("事件")]EventArg eventArg)
        {
            if (eventArg == null)
            {
                return;
            }
            // Only the flag is set here. What a canceled event skips is decided by the engine code
            // that reads isCanceled.
            eventArg.isCanceled = true;
        }

        [Obsolete]
        [ObsoletedKeyMethod(208003, "事件", "更改攻击目标")]
        public static void changeAttackTarget(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("目标卡牌")]Card target)
        {
            // If the event is not an attack, the node silently does nothing, so wiring it to
            // another event type leaves that event unchanged.
            if (eventArg.define is AttackEventDefine)
            {
                THHEvent.changeEventVar(eventArg, game, "目标卡牌", target);
            }
        }

        [Obsolete]
        [ObsoletedKeyMethod(208004, "事件", "更改使用目标")]
        public static void changeUseTargets(CardEngine game, [ActionNodeParam("事件")] EventArg eventArg, [ActionNodeParam("集合")] Card[] target)
        {
            // The new targets are written only when the event already holds a non-empty target
            // array. An event with no targets keeps them empty.
            if (eventArg.getVar<Card[]>("目标").Length > 0)
            {
                THHEvent.changeEventVar(eventArg, game, "目标", target);
            }
        }

        [Obsolete]
        [ObsoletedKeyMethod(208005, "事件", "伤害/更改受伤卡牌")]
        public static void damageEvent_changeTarget(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("卡牌")]Card target)
        {
            // This and the next three obsolete nodes share one pattern: the variable is written
            // only when the event's define is the expected type, and any other event is left
            // untouched.
            if (eventArg.define is DamageEventDefine)
            {
                THHEvent.changeEventVar(eventArg, game, "卡牌", target);
            }
        }

        [Obsolete]
        [ObsoletedKeyMethod(208006, "事件", "伤害/更改伤害源")]
        public static void damageEvent_changeSource(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("卡牌")]Card source)
        {
            if (eventArg.define is DamageEventDefine)
            {
                THHEvent.changeEventVar(eventArg, game, "伤害来源", source);
            }
        }

        [Obsolete]
        [ObsoletedKeyMethod(208007, "事件", "伤害/更改伤害值")]
        public static void damageEvent_changeValue(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("值")]int value)
        {
            if (eventArg.define is DamageEventDefine)
            {
                THHEvent.changeEventVar(eventArg, game, "伤害值", value);
            }
        }

        [Obsolete]
        [ObsoletedKeyMethod(208008, "事件", "治疗/更改治疗值")]
        public static void healEvent_changeValue(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("值")]int value)
        {
            if (eventArg.define is HealEventDefine)
            {
                THHEvent.changeEventVar(eventArg, game, "值", value);
            }
        }

        [THHActionMethod(108004, "事件", "事件类型判断")]
        [return: ActionNodeParam("真值")]
        public static bool checkEventType([ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("事件类型", true)] EventReference argRef)
        {
            // This null check comes before the ANY test, so a missing event is reported as false
            // even when any type is accepted.
            if (eventArg == null)
            {
                return false;
            }
            // A null or ANY reference matches every non-null event.
            if (argRef == null || argRef == EventReference.ANY)
            {
                return true;
            }
            var e1 = eventArg.define;
            var e2 = argRef;
            // Two events are the same type when both cardPoolId and eventName match. For example,
            // the same eventName from a different card pool does not match.
            if (e1.cardPoolId == e2.cardPoolId && e1.eventName == e2.eventName)
            {
                return true;
            }
            return false;
        }

        [THHActionMethod(108005, "事件", "获取本局游戏事件")]
        [return: ActionNodeParam("事件集合")]
        public static EventArg[] getEventsThisGame(CardEngine game, [ActionNodeParam("事件类型", true)]EventReference eventRef)
        {
            // OfType<EventArg> drops any recorded entries that are not EventArg, so the result can
            // be shorter than the raw record.
            if (eventRef == null || eventRef == EventReference.ANY)
                return game.triggers.getRecordedEvents().OfType<EventArg>().ToArray();
            return game.triggers.getRecordedEventsOfDefine(eventRef).OfType<EventArg>().ToArray();
        }

        [THHActionMethod(108006, "事件", "获取本回合事件")]
        [return: ActionNodeParam("事件集合")]
        public static EventArg[] getEventsThisTurn(CardEngine game)
        {
            return game.triggers.getEventsThisTurn();
        }

        [THHActionMethod(108007, "事件", "获取前X-Y回合内的事件")]
        [return: ActionNodeParam("事件集合")]
        public static EventArg[] getEventsInTurnsBefore(CardEngine game, [ActionNodeParam("前X回合开始")]int farther, [ActionNodeParam("前Y回合结束")]int nearer)
        {
            // The range arguments are passed straight to the trigger manager, which decides how
            // farther and nearer bound the turns.
            return game.triggers.getEventsInTurnsBefore(farther, nearer);
        }

        [THHActionMethod(108008, "事件", "获取卡牌在某事件前的快照")]
        [return: ActionNodeParam("卡牌快照")]
        public static CardSnapshot getSnapshotOfCardBeforeEvent(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("事件")]EventArg eventArg)
        {
            // A missing card or event yields a null snapshot instead of a call into the engine.
            if (card is null || eventArg is null)
            {
                return null;
            }
            return game.getCardSnapshotBeforeEvent(card, eventArg);
        }

        [THHActionMethod(108009, "事件", "获取卡牌在某事件后的快照")]
        [return: ActionNodeParam("卡牌快照")]
        public static CardSnapshot getSnapshotOfCardAfterEvent(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("事件")]EventArg eventArg)
        {
            if (card is null || eventArg is null)
            {
                return null;
            }
            return game.getCardSnapshotAfterEvent(card, eventArg);
        }

        [THHActionMethod(108010, "事件", "获取事件重复次数")]
        [return: ActionNodeParam("重复次数")]
        public static int setEventRepeatTime([ActionNodeParam("事件")]EventArg eventArg)
        {
            // A null event reads as zero repeats.
            if (eventArg is null)
            {
                return 0;
            }
            return eventArg.repeatTime;
        }

        [THHActionMethod(208009, "事件", "设置事件重复次数")]
        public static void setEventRepeatTime([ActionNodeParam("事件")]EventArg eventArg, [ActionNodeParam("重复次数")]int times)
        {
            if (eventArg is null)
            {
                return ;
            }
            // The count is stored as given, with no bounds check here.
            eventArg.repeatTime = times;
        }

        [THHActionMethod(108011, "事件", "获取事件发生的回合")]
        [return: ActionNodeParam("回合数")]
        public static int getTurnOfEvent(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg)
        {
            if (eventArg is null)
            {
                return -1;
            }
            // The turn is found by counting turn starts in the recorded history up to and
            // including this event.
            var recorded = game.triggers.getRecordedEvents();
            var index = Array.IndexOf(recorded, eventArg);
            // An event that is not in the recorded history, or a null event, gives -1, which is
            // kept apart from real turn numbers.
            if (index<0)
            {
                return -1;
            }
            // For example, with the record [TurnStart, Draw, TurnStart, Attack] and Attack at
            // index 3, Take(4) holds two TurnStart events, so the result is 2. An event recorded
            // before any turn start gives 0.
            return recorded.Take(index + 1).Where(e => e.define is TurnStartEventDefine).Count();
        }

        [THHActionMethod(108012, "事件", "获取事件的父事件")]
        [return: ActionNodeParam("父事件")]
        public static EventArg getParentOfEvent(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg)
        {
            if (eventArg is null)
            {
                return null;
            }
            // A parent that exists but is not an EventArg is reported as null, the same as having
            // no parent.
            var parent = eventArg.parent as EventArg;
            if (parent is null)
            {
                return null;
            }
            return parent;
        }

        [THHActionMethod(108013, "事件", "获取事件的子事件")]
        [return: ActionNodeParam("子事件")]
        public static EventArg[] getChildrenOfEvent(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg)
        {
            if (eventArg is null)
            {
                // A null event gives an empty array, so downstream nodes can iterate without a
                // null check.
                return Array.Empty<EventArg>();
            }
            // getAllChildEvents is filtered to EventArg, so child entries of other types are left
            // out.
            return eventArg.getAllChildEvents().OfType<EventArg>().ToArray();
        }

        [THHActionMethod(108014, "事件", "获取事件发生的事件链")]
        [return: ActionNodeParam("事件链")]
        public static EventArg[] getChainOfEvent(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg)
        {
            if (eventArg is null)
            {
                return Array.Empty<EventArg>();
            }
            // The chain holds ancestors only, nearest first, and does not include the event
            // itself.
            var chain = new List<EventArg>();
            // The walk goes through every parent link, including ones that are not EventArg. Those
            // are skipped but the walk goes on above them. For example, C with parent B and
            // grandparent A gives [B, A].
            for (var parent = eventArg.parent; parent is not null; parent = parent.parent)
            {
                if (parent is EventArg e)
                {
                    chain.Add(e);
                }
            }
            return chain.ToArray();
        }

        [THHActionMethod(108015, "事件", "获取事件发生时引发的事件")]
        [return: ActionNodeParam("子事件")]
        public static EventArg[] getChildrenOfEventBefore(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg)
        {
            if (eventArg is null)
            {
                return Array.Empty<EventArg>();
            }
            // Only the children listed in beforeChildrenEvents are returned. The next node reads
            // afterChildrenEvents, and together they split the event's children by when they were
            // raised.
            return eventArg.beforeChildrenEvents.OfType<EventArg>().ToArray();
        }
        [THHActionMethod(108016, "事件", "获取事件发生后引发的事件")]
        [return: ActionNodeParam("子事件")]
        public static EventArg[] getChildrenOfEventAfter(CardEngine game, [ActionNodeParam("事件")]EventArg eventArg)
        {
            if (eventArg is null)
            {
                return Array.Empty<EventArg>();
            }
            return eventArg.afterChildrenEvents.OfType<EventArg>().ToArray();
        }

        [Obsolete]
        [ObsoletedKeyMethod(109001, "事件", "获取当前回合数（过时）")]
        [return: ActionNodeParam("回合数")]
        public static int getTurnCountObsolete(CardEngine game)
        {
            // Returns one less than the engine's count. For example, an engine count of 3 gives 2,
            // while the current node below returns 3.
            return game.getTurnCount() - 1;
        }

        [THHActionMethod(109008, "事件", "获取当前回合数")]
        [return: ActionNodeParam("回合数")]
        public static int getTurnCount(CardEngine game)
        {
            return game.getTurnCount();
        }
        /// <summary>
        /// Maps five numeric node keys to parameter names.
        /// </summary>
        [Obsolete]
        public static readonly Dictionary<int, string> obsoleteConstNodeDict = new()
        {
            { 112001, "value" },
            { 112003, "value" },
            { 112006, "value" },
            { 103002, "cardRef" },
            { 106002, "buffDefine" }
        };

        [THHActionMethod(113001, "映射", "创建映射集合")]
        [return: ActionNodeParam("映射集合")]
        public static GraphMap createMap(CardEngine game, [ActionNodeParam("元素", false, true)] Pair[] elements)
        {
            // A new map is built on every call, so separate evaluations never share state.
            var map = new GraphMap();
            foreach (var pair in elements)
            {
                object key, value;
                // BuffReference is tested before DefineReference, so a key matching both is
                // resolved through getBuffDefine. Resolving the reference turns editor references
                // into the engine's define objects before they are stored.
                if (pair.key is BuffReference briKey)
                {
                    key = game.getBuffDefine(briKey);
                }
                else if (pair.key is DefineReference driKey)
                {
                    key = game.getDefine(driKey);
                }
                else
                {
                    // Any other key, including null, is stored as given.
                    key = pair.key;
                }
                // Values are resolved by the same rules as keys.
                if (pair.value is BuffReference briValue)
                {
                    value = game.getBuffDefine(briValue);
                }
                else if (pair.value is DefineReference driValue)
                {
                    value = game.getDefine(driValue);
                }
                else
                {
                    value = pair.value;
                }
                // Pairs are applied in order, so for a repeated key, what happens is decided by
                // SetMap running again on the later pair.
                map.SetMap(key, value);
            }
            return map;
        }

        [THHActionMethod(213001, "映射", "设置映射")]
        [return: ActionNodeParam("映射集合")]
        public static GraphMap setMap([ActionNodeParam("映射集合")] GraphMap map, [ActionNodeParam("键")] object key, [ActionNodeParam("值")] object value)
        {
            // A missing map propagates as null, so a broken chain stays null instead of creating a
            // new map.
            if (map is null)
            {
                return null;
            }
            // A null key leaves the map unchanged but still returns it, so the chain goes on.
            if (key is null)
            {
                return map;
            }
            // The input map is changed in place and returned, so every node that holds this map
            // sees the new entry.
            map.SetMap(key, value);
            return map;
        }

        [THHActionMethod(213002, "映射", "移除映射")]
        [return: ActionNodeParam("映射集合")]
        public static GraphMap removeMap([ActionNodeParam("映射集合")] GraphMap map, [ActionNodeParam("键")] object key)
        {
            if (map is null)
            {
                return null;
            }
            // As in setMap, a null key is a no-op that still returns the map.
            if (key is null)
            {
                return map;
            }
            map.RemoveMap(key);
            return map;
        }

        [THHActionMethod(113002, "映射", "是否存在映射")]
        [return: ActionNodeParam("真值")]
        public static bool hasMap([ActionNodeParam("映射集合")]GraphMap map, [ActionNodeParam("键")] object key)
        {
            if (map is null)
            {
                return false;
            }
            // A null key is reported as absent without asking the map.
            if (key is null)
            {
                return false;
            }
            return map.HasMap(key);
        }

        [THHActionMethod(113003, "映射", "获取映射值")]
        [return: ActionNodeParam("值")]
        public static object getMapValue([ActionNodeParam("映射集合")]GraphMap map, [ActionNodeParam("键")] object key)
        {
            if (map is null)
            {
                return null;
            }
            // A null result here is ambiguous: it can mean a missing map, a null key, or whatever
            // GetMapValue returns for that key.
            if (key is null)
            {
                return null;
            }
            return map.GetMapValue(key);
        }

        [THHActionMethod(113004, "映射", "获取映射的所有键")]
        [return: ActionNodeParam("键")]
        public static object[] getMapKeys([ActionNodeParam("映射集合")]GraphMap map)
        {
            if(map is null)
            {
                // Unlike the event-list nodes, which return an empty array, a missing map gives
                // null here.
                return null;
            }
            return map.GetMapKeys();
        }

        [THHActionMethod(113005, "映射", "获取映射的所有值")]
        [return: ActionNodeParam("值")]
        public static object[] getMapValues([ActionNodeParam("映射集合")]GraphMap map)
        {
            if(map is null)
            {
                // A missing map gives null, matching getMapKeys.
                return null;
            }
            return map.GetMapValues();
        }
    }

    /*
     * Runs visual-script action blocks repeatedly and filters arrays through a condition node. Each
     * helper reads the condition's result from the first value output of the condition's node and
     * evaluates it through the CardEngine, inside a scope that is entered just before the evaluation
     * and exited just after. Per-iteration values (the repeat count, the current card or element) are
     * written to this node's named output ports, so the action or condition graph can read them while
     * it runs.
     */
  public static partial class EffectEditorLibrary
  {
    /// <summary>
    /// Does nothing unless an action is given and maxRepeatTime is positive; otherwise the body
    /// runs at least once, as a do-while. The condition is checked after each run, so with a cap of
    /// 3 and a condition that first returns true after the second run, the action runs exactly
    /// twice.
    /// </summary>
    public static async Task loop(
      ControlInput action,
      ControlInput condition,
      int maxRepeatTime,
      Flow flow,
      CardEngine game,
      ActionNode node)
    {
      if (action != null && maxRepeatTime > 0)
      {
        int repeatTime = 0;
        bool isEnd = false;
        ValueOutput port = node.getOutputPort<ValueOutput>("repeatTime");
        // Null when no condition is connected, which leaves the repeat cap as the only stop.
        ValueOutput condOut = ((IEnumerable<ValueOutput>) condition?.node.getOutputPorts<ValueOutput>())?.FirstOrDefault<ValueOutput>();
        do
        {
          repeatTime++;
          isEnd = false;
          flow.EnterScope();
          // The count is 1-based, so the first pass sees repeatTime 1.
          flow.setValue((IValuePort) port, (object) repeatTime, (FlowScope) null);
          await game.runActions(flow, action);
          if (condOut != null && await game.getValue<bool>(flow, condOut))
            isEnd = true;
          flow.ExitScope();
        }
        while (repeatTime < maxRepeatTime && !isEnd);
      }
    }

    /// <summary>
    /// Unlike loop, the action and the condition each run in their own scope, and the action's
    /// scope is marked as looping first so the actions can set a loop state on it.
    /// </summary>
    public static async Task infiniteLoop(
      ControlInput action,
      int maxRepeatTime,
      NodeValueRef<bool> condition,
      Flow flow,
      CardEngine game,
      ActionNode node)
    {
      if (action != null && maxRepeatTime > 0)
      {
        int repeatTime = 0;
        ValueOutput port = node.getOutputPort<ValueOutput>("repeatTime");
        while (true)
        {
          repeatTime++;
          bool isEnd = false;
          flow.setValue((IValuePort) port, (object) repeatTime, (FlowScope) null);
          FlowScope scope = flow.EnterScope();
          EffectEditorLibrary.setScopeLooping(scope);
          await game.runActions(flow, action);
          // Read before ExitScope, while the scope is still the one the actions ran in.
          int scopeLoopState = EffectEditorLibrary.getScopeLoopState(scope);
          flow.ExitScope();
          flow.EnterScope();
          if (condition.outputPort != null && await condition.getValue(flow, (FlowScope) null))
            isEnd = true;
          flow.ExitScope();
          // A loop state of 2 ends the loop at once, whatever the repeat cap or the condition say.
          if (scopeLoopState == 2)
            break;
          if (repeatTime >= maxRepeatTime || isEnd)
            break;
        }
      }
    }

    /// <summary>
    /// A null array gives an empty array; with no condition connected every card is kept, in the
    /// original order.
    /// </summary>
    public static async Task<Card[]> filter(
      this Card[] cards,
      ControlInput condition,
      ActionNode node,
      Flow flow,
      CardEngine game)
    {
      List<Card> result = new List<Card>();
      if (cards != null)
      {
        ValueOutput cardOut = ((IEnumerable<ValueOutput>) condition?.node.getOutputPorts<ValueOutput>())?.FirstOrDefault<ValueOutput>();
        ValueOutput filteringCardOut = node.getOutputPort<ValueOutput>("filteringCard");
        for (int i = 0; i < cards.Length; ++i)
        {
          bool flag = true;
          if (cardOut != null)
          {
            flow.EnterScope();
            // The current card goes to the "filteringCard" port inside the new scope, so the
            // condition graph evaluates against that card.
            flow.setValue((IValuePort) filteringCardOut, (object) cards[i], (FlowScope) null);
            flag = await game.getValue<bool>(flow, cardOut);
            flow.ExitScope();
          }
          if (flag)
            result.Add(cards[i]);
        }
      }
      return result.ToArray();
    }

    /// <summary>
    /// Walks the owner's deck and keeps each card for which the condition returns true, with the card
    /// on the node's "filteringCard" port; every deck card is kept when no condition is connected.
    /// </summary>
    public static async Task<Card[]> card_filter(
      this Card card,
      ControlInput condition,
      ActionNode node,
      CardEngine game,
      Flow flow)
    {
      Pile deck = THHPlayer.getDeck(card.owner);
      List<Card> result = new List<Card>();
      ValueOutput cardOut = ((IEnumerable<ValueOutput>) condition?.node.getOutputPorts<ValueOutput>())?.FirstOrDefault<ValueOutput>();
      ValueOutput filteringCardOut = node.getOutputPort<ValueOutput>("filteringCard");
      for (int i = 0; i < deck.count; ++i)
      {
        bool flag = true;
        if (cardOut != null)
        {
          flow.EnterScope();
          flow.setValue((IValuePort) filteringCardOut, (object) deck[i], (FlowScope) null);
          flag = await game.getValue<bool>(flow, cardOut);
          flow.ExitScope();
        }
        if (flag)
          result.Add(deck[i]);
      }
      return result.ToArray();
    }

    /// <summary>
    /// Same contract as the card filter, but the current item is exposed on the "element" port and
    /// is written before the evaluation scope is entered.
    /// </summary>
    public static async Task<object[]> filter(
      this object[] array,
      ControlInput condition,
      ActionNode node,
      Flow flow,
      CardEngine game)
    {
      List<object> result1 = new List<object>();
      List<object> rejected = new List<object>();
      if (array != null)
      {
        ValueOutput filterOut = node.getOutputPort<ValueOutput>("element");
        ValueOutput cardOut = ((IEnumerable<ValueOutput>) condition?.node.getOutputPorts<ValueOutput>())?.FirstOrDefault<ValueOutput>();
        for (int i = 0; i < array.Length; ++i)
        {
          object result2 = array.GetValue(i);
          flow.setValue((IValuePort) filterOut, result2, (FlowScope) null);
          bool flag = true;
          if (cardOut != null)
          {
            flow.EnterScope();
            flag = await game.getValue<bool>(flow, cardOut);
            flow.ExitScope();
          }
          if (flag)
            result1.Add(result2);
          else
            rejected.Add(result2);
        }
      }
      return result1.ToArray();
    }
  }
}
