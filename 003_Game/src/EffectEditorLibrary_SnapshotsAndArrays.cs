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
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

using TouhouCardEngine.Shared;
using TouhouHeartstone;

namespace Game
{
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
                int loopState = getScopeLoopState(flowScope);
                // The element port's value is copied between the loop scope and flow.currentScope,
                // and the condition result is read, before the scope is exited.
                flow.variableScopesPool.copyValueRecursive(flowScope, flow.currentScope, elementPort);
                bool conditionResult = flow.getValue<bool>(resultPort);
                flow.ExitScope();
                // A broken loop state stops the filter before the current element is added, even if
                // its condition was true; elements already kept are still returned.
                if (loopState == SCOPE_LOOP_STATE_BROKEN)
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
                int loopState = getScopeLoopState(flowScope);
                flow.ExitScope();
                // A broken loop state breaks after the current element's actions have already run, and the
                // remaining elements are skipped.
                if (loopState == SCOPE_LOOP_STATE_BROKEN)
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
}
