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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Histories;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using ANP = TouhouCardEngine.ActionNodeParamAttribute;

namespace Game
{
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
            object value = record.getVar(varName);
            // A CardState variable is not returned raw. A snapshot of its card is rolled back by
            // revertChanges to the recorded stateIndex, so the caller gets that snapshot rather
            // than the live card.
            if (value is CardState cardState)
            {
                var card = cardState.card;
                var snapshot = game.snapshotCard(card);
                game.triggers.revertChanges(snapshot, cardState.stateIndex);
                return snapshot;
            }
            return value;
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
                if (def is TurnStartEventDefine)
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
}
