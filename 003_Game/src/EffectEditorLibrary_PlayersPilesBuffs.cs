/*
 * Editor graph nodes that read and change player mana, max mana and fatigue, run reveal duels,
 * look up and test card piles, and add, remove, edit or hide buffs. Most methods first check their
 * inputs for null and return a neutral value (0, false, null or an empty array). Otherwise they
 * hand the work to THHPlayer, THHGame, THHCard, THHBuff or the object itself. Async nodes await
 * the engine call and publish the resulting event through setOutParam under a named port such as
 * "outEvent", so downstream nodes read it from the flow. Obsolete overloads sit beside their
 * replacements and use the same result variable names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using static TouhouCardEngine.FlowEditorLibrary;

namespace Game
{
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
        [ObsoletedKeyMethod(ObsoletedActionDefineID.GetTarget, "玩家", "获取目标")]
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
        [ObsoletedKeyMethod(ObsoletedActionDefineID.GetCardsInDeckWithCondition, "牌堆", "获取牌库中满足条件的卡牌")]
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
        [ObsoletedKeyMethod(ObsoletedActionDefineID.GetCardsWithCondition, "牌堆", "过滤满足条件的卡牌")]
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
        [ObsoletedKeyMethod(ObsoletedActionDefineID.GetCardsCount, "牌堆", "获取卡牌数量")]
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
        [ObsoletedKeyMethod(ObsoletedActionDefineID.IsPlayerPileChanged, "牌堆", "玩家牌堆是否发生改变")]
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
}
