/*
 * Implements an aura built from an action graph. It grants one buff per target card to cards in
 * chosen piles and takes it away again when they stop qualifying. Each aura source keeps a
 * dictionary from target card to the buff it granted there, stored as a prop on the source buff or
 * source card. updateAura runs from execute, onEnable and onDisable. When the aura is inactive it
 * removes every granted buff. Otherwise it checks each in-range card plus every card already
 * holding a buff against the range and condition, adds or removes buffs, and runs the graph's
 * update action on each qualifying target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;

namespace TouhouHeartstone
{
    [Serializable]
    public class GeneratedAura : GeneratedPassiveEffect, IPileRangedEffect, IPassiveEffect
    {
        public GeneratedAura(ActionGraph graph) : base(graph)
        {
        }

        public override bool checkCondition(EffectEnv env)
        {
            // An aura always counts as active here. Whether it affects a given card is decided per
            // target by checkAuraCondition.
            return true;
        }

        /// <summary>
        /// Both lists come from the graph's aura entry node and are null when the graph or the node
        /// is absent.
        /// </summary>
        public PileNameRange getPileList() => auraEntry?.getPiles();

        public PileNameRange getRangeList() => auraEntry?.getRanges();

        public override string[] getPiles()
        {
            // A missing entry node yields an empty array rather than null.
            return getPileList()?.ToArray() ?? Array.Empty<string>();
        }

        /// <summary>
        /// These members are looked up from the graph on every access. buffDefine, condition and
        /// action are the aura node's port names.
        /// </summary>
        public AuraEntryNode auraEntry => graph?.findAuraEntryNode();
        public ValueInput getAuraBuffDefine => auraEntry?.getInputPort<ValueInput>("buffDefine");
        public ValueInput affectCondition => auraEntry?.getInputPort<ValueInput>("condition");
        public ControlOutput updateAction => auraEntry?.getOutputPort<ControlOutput>("action");

        public async Task updateAura(CardEngine game, ICard card, IBuff buff, IEventArg eventArg)
        {
            var selfCard = card as Card;
            var selfBuff = buff as Buff;
            // The dictionary is fetched before the checks so that, when the aura must switch off,
            // every buff it handed out can still be found and removed.
            var buffDict = await getBuffDic(game, selfCard, selfBuff);

            var pileList = getPileList();
            // The aura is torn down in three cases: the effect is disabled, a card-level aura (no
            // buff) sits on a silenced card, or the source card is outside the piles where the
            // aura works. A null pile list counts as outside.
            if (this.isDisabled(game, card, buff) ||
                (buff == null && card.isSilenced(game)) ||
                (selfCard != null && (pileList == null || !pileList.ContainsPileOrAny(selfCard.pile.name))))
            {
                foreach (var item in buffDict)
                {
                    var targetCard = item.Key;
                    var targetBuff = item.Value;
                    await targetCard.removeBuff(game, targetBuff);
                }
                // Clearing the stored dictionary means the next active update creates fresh buff
                // instances.
                buffDict.Clear();
                return;
            }

            var rangeList = getRangeList();
            await updateBuffCards(game, card, buff, buffDict, rangeList);
        }

        private async Task updateBuffCards(CardEngine game, ICard card, IBuff buff, Dictionary<Card, Buff> buffDict, IEnumerable<string> rangeList)
        {
            // Candidates are the cards in every player's piles whose pile name matches the range
            // list, taken in getSortedPlayers order.
            var rangePiles = game.getSortedPlayers()
                .SelectMany(p => p.getPiles())
                .Where(p => rangeList.ContainsPileOrAny(p?.name));
            // The union with the dictionary keys makes cards that already carry this aura's buff
            // get revisited after leaving the range, so they lose it. A card in both sets is
            // visited once.
            var targetCards = buffDict.Keys.Union(rangePiles.SelectMany(p => p)).ToArray();

            foreach (var targetCard in targetCards)
            {
                // A card qualifies only if its current pile is in range and the aura condition
                // holds. With no range list nothing qualifies, and every held buff is removed.
                var needUpdate = rangeList != null && rangeList.ContainsPileOrAny(targetCard.pile?.name);
                if (needUpdate)
                {
                    needUpdate = await checkAuraCondition(game, card, buff, targetCard);
                }
                if (!needUpdate)
                {
                    // 去除增益标志
                    if (buffDict.TryGetValue(targetCard, out Buff remove_buff))
                    {
                        await targetCard.removeBuff(game, remove_buff);
                        buffDict.Remove(targetCard);
                    }
                }
                else
                {
                    // 添加增益标志
                    if (!buffDict.TryGetValue(targetCard, out Buff add_buff))
                    {
                        // A buff is created once per target from the buffDefine port, evaluated in
                        // a flow with no event arg. It is remembered in the dictionary, with
                        // canClone turned off.
                        var flow = new Flow(game, card, buff, null, this);
                        var buffDef = await game.getValue<BuffDefine>(flow, getAuraBuffDefine);
                        add_buff = new Buff(buffDef);
                        add_buff.canClone = false;
                        buffDict.Add(targetCard, add_buff);
                    }
                    // The containsBuff check keeps a reused buff from being added twice when the
                    // aura updates repeatedly.
                    if (!targetCard.containsBuff(add_buff))
                    {
                        await targetCard.addBuff(game, add_buff);
                    }
                    // 光环效果的增减益逻辑
                    await updateAuraBuff(game, card, buff, targetCard, add_buff);
                }
            }
        }

        private async Task<bool> checkAuraCondition(CardEngine game, ICard card, IBuff buff, Card targetCard)
        {
            // Without a condition port or value, the aura applies to no card at all.
            if (affectCondition is null || !affectCondition.hasValue())
                return false;
            try
            {
                var flowEnv = new FlowEnv(game, card, buff, null, this);
                // The candidate is exposed to the condition graph as the argument targetCard.
                flowEnv.SetArgument("targetCard", targetCard);
                return await game.getValue<bool>(new Flow(flowEnv), affectCondition);
            }
            catch (Exception e)
            {
                var log = buff != null
                    ? $"{card}的{buff}的光环效果{this}的作用条件执行失败"
                    : $"{card}的光环效果{this}的作用条件执行失败";
                // Failures are rethrown as TaskNotCompleteException. The message carries the
                // source card, the buff when present, this effect and the original exception text.
                throw new TaskNotCompleteException($"{log}：{e}");
            }
        }

        private async Task updateAuraBuff(CardEngine game, ICard card, IBuff buff, Card targetCard, Buff targetBuff)
        {
            if (updateAction is not null)
            {
                try
                {
                    var flowEnv = new FlowEnv(game, card, buff, null, this);
                    flowEnv.SetArgument("targetCard", targetCard);
                    flowEnv.SetArgument("targetBuff", targetBuff);
                    await game.runActions(new Flow(flowEnv), updateAction);
                }
                catch (Exception e)
                {
                    // Unlike a failing condition, a failing update action is only logged, so the
                    // loop continues over the remaining targets.
                    game.logger?.logError($"更新{card}({buff})的光环增益时出现异常：{e}");
                }
            }
        }

        private async Task<Dictionary<Card, Buff>> getBuffDic(CardEngine game, Card card, Buff buff)
        {
            // card must be a non-null Card here, because its id is part of the storage key.
            var cardId = card.id;
            Dictionary<Card, Buff> buffDict;
            if (buff != null)
            {
                // 检查substance对象中有没有记录光环效果的位置
                var effectIndex = Array.IndexOf(buff.getEffects(), this);
                // The key combines the card id, the buff instance id and this effect's index among
                // the buff's effects, so each aura on each buff instance gets its own dictionary.
                // IndexOf gives -1 if this effect is not in the list. Example: card 5, buff 12 and
                // effect index 0 give Card5/Buff12/Aura0/BuffDict.
                var key = $"Card{cardId}/Buff{buff.instanceID}/Aura{effectIndex}/BuffDict";
                buffDict = buff.getProp<Dictionary<Card, Buff>>(key);
                if (buffDict == null)
                {
                    buffDict = new Dictionary<Card, Buff>();
                    // A new dictionary is stored under the key on first use.
                    await buff.setProp(game, key, buffDict);
                }
            }
            else
            {
                // 检查substance对象中有没有记录光环效果的位置
                var effectIndex = Array.IndexOf(card.define.getEffects(), this);
                // A card-level aura keys on the card id and the effect's index in the card define,
                // e.g. Card5/Aura1/BuffDict.
                var key = $"Card{cardId}/Aura{effectIndex}/BuffDict";
                buffDict = card.getProp<Dictionary<Card, Buff>>(game, key);
                if (buffDict == null)
                {
                    buffDict = new Dictionary<Card, Buff>();
                    await card.setProp(game, key, buffDict);
                }
            }

            return buffDict;
        }

        public override Task execute(EffectEnv env)
        {
            return updateAura(env.game, env.card, env.buff, env.eventArg);
        }

        public override Effect Clone()
        {
            var effect = new GeneratedAura(graph?.Clone());
            effect.name = this.name;

            // The prop dictionary is cloned only when it has entries.
            if (propDict != null && propDict.Count > 0)
            {
                effect.propDict = propDict.Clone();
            }
            return effect;
        }

        protected override async Task onEnable(EffectEnv env)
        {
            await base.onEnable(env);
            // Enabling and disabling both re-run the update with no event arg, so buffs are
            // granted or withdrawn at once instead of waiting for the next execute.
            await updateAura(env.game, env.card, env.buff, null);
        }

        protected override async Task onDisable(EffectEnv env)
        {
            await base.onDisable(env);
            await updateAura(env.game, env.card, env.buff, null);
        }

        protected override IEnumerable<ITraversable> getTraversableProps()
        {
            // Any of these ports may be null when the aura entry node is missing.
            yield return getAuraBuffDefine;
            yield return affectCondition;
            yield return updateAction;
        }

        protected override void createEntryNode()
        {
            this.graph.createAuraEntryNode();
        }

        /// <summary>
        /// The aura node provides no separate enable or disable action ports. Those transitions are
        /// handled through updateAura in onEnable and onDisable.
        /// </summary>
        public override ControlOutput onEnableAction => null;
        public override ControlOutput onDisableAction => null;
        public override Node entryNode => auraEntry;
    }
}
