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
}
