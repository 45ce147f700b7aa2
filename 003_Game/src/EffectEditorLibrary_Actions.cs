/*
 * Exposes static action methods that the effect graph calls as nodes; their attributes mark each
 * method and parameter for the editor. Flow control works through nested scopes. branchAction and
 * forAction run a ControlInput inside a fresh FlowScope. forAction tags each iteration's scope
 * with a loop state, and breakLoop and continueLoop find that state by walking up parent scopes,
 * then change it and terminate the scope. Actions that produce an event hand their EventArg to the
 * graph by writing the node's "outEvent" output port through setOutParam. Most methods taking a
 * player turn a null player into an empty array, null, false or 0 instead of calling the engine.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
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
            setScopeLoopState(scope, SCOPE_LOOP_STATE_LOOPING);
        }

        private static bool isScopeLooping(FlowScope scope)
        {
            // Only the looping state counts: a scope already broken or continued is already stopping its
            // iteration, so breakLoop and continueLoop leave it alone.
            return getScopeLoopState(scope) == SCOPE_LOOP_STATE_LOOPING;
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
                if (state == SCOPE_LOOP_STATE_BROKEN)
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
            // The broken state is read by forAction after the pass ends and stops the whole loop, while
            // terminate cuts off the rest of this pass.
            setScopeLoopState(scope, SCOPE_LOOP_STATE_BROKEN);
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
            // The continued state ends only this pass: forAction treats it like a normal finish and continues
            // with the next iteration.
            setScopeLoopState(scope, SCOPE_STATE_CONTINUED);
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
}
