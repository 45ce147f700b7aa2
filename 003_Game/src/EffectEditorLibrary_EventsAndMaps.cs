/*
 * Exposes game-event and key-value map operations as editor nodes, identified by the numeric keys
 * in their attributes, for visual effect graphs. The event nodes read or change an EventArg handed
 * in by the graph: they cancel it, rewrite variables through THHEvent.changeEventVar, get and set
 * its repeat count, and walk its parent and child links. They also query the engine's recorded
 * event history, snapshots and turn count. The map nodes create, change and read a GraphMap, and
 * most change nodes return the same map so they can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using static TouhouCardEngine.FlowEditorLibrary;

namespace Game
{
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
            var define = eventArg.define;
            // Two events are the same type when both cardPoolId and eventName match. For example,
            // the same eventName from a different card pool does not match.
            if (define.cardPoolId == argRef.cardPoolId && define.eventName == argRef.eventName)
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
        public static int getEventRepeatTime([ActionNodeParam("事件")]EventArg eventArg)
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
            return eventArg.parent as EventArg;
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
}
