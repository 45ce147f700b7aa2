/*
 * Describes animations as AnimationDefine objects identified by card pool id and id and carrying a
 * loose property dictionary; one subclass only holds data and can be cloned, the other
 * instantiates a TableEffect prefab. EventEffectAnim plays a define for a game event: its update
 * resolves source and target card or player ids, or an area, from the skin animation reference
 * before running the base animation, and each new effect gets the reference's colour changes.
 * SkinAnimationHelper finds or creates the skin animation reference keyed on a node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using UI;
using UnityEngine;
using UnityEngine.U2D;
using Object = UnityEngine.Object;
using TouhouHeartstone;

namespace Game.Animations
{
    /// <summary>
    /// Defines how to play one animation
    /// </summary>
    public abstract class AnimationDefine
    {
        public long cardPoolId;

        private int _id;
        private string _name;

        public float duration;
        public float blockTime;
        public bool isPersistent;
        public AnimationType type;

        protected Dictionary<string, object> _propDict = new Dictionary<string, object>();

        public AnimationDefine(long cardPoolId, int id, string name)
        {
            this.cardPoolId = cardPoolId;
            _id = id;
            _name = name;
            // Every define built through this constructor starts with blockTime -1.
            blockTime = -1;
        }

        public AnimationDefine(): this(0, 0, string.Empty)
        {
        }

        /// <summary>
        /// Two defines are equal when card pool id and id match, whatever their name, subclass or
        /// properties, in step with GetHashCode; any other object falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is AnimationDefine define) {
                return cardPoolId == define.cardPoolId && id == define.id;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode() {
            // For cardPoolId 0 and id 5 this gives (527 + 0) * 31 + 5 = 16342.
            return (17 * 31 + cardPoolId.GetHashCode()) * 31 + id.GetHashCode();
        }

        #region Property/Reflection stuff

        /// <summary>
        /// Setting "id" also changes the id property, and with it equality and hash; the cast
        /// throws unless the value is an int. The value is also stored in the dictionary.
        /// </summary>
        public virtual void setProp<T>(string propName, T value)
        {
            if (propName == "id") { 
                id = (int)(object)value;
            }
            _propDict[propName] = value;
        }
        /// <summary>
        /// Returns default(T) when the name is absent or the stored value is not a T, which
        /// includes a stored null.
        /// </summary>
        public virtual T getProp<T>(string propName)
        {
            if (_propDict.ContainsKey(propName))
            {
                if (_propDict[propName] is T value)
                {
                    return value;
                }
            }
            return default(T);
        }

        public virtual bool removeProp(string propName)
        {
            return _propDict.Remove(propName);
        }

        public virtual string[] getPropNames()
        {
            return _propDict.Keys.ToArray();
        }

        public virtual bool hasProp(string propName)
        {
            return _propDict.ContainsKey(propName);
        }

        /// <summary>
        /// Reads as object, so it returns any stored value, or null for a missing name.
        /// </summary>
        public object this[string propName] {
            get { return getProp<object>(propName); }
        }
        #endregion

        /// <summary>
        /// Builds a new reference from the current pool id and id on each call.
        /// </summary>
        public DefineReference getDefineRef() =>
            new DefineReference(cardPoolId, id);

        public abstract TableEffect createEffect(Transform parent);
        public abstract ColorTargetGroup[] getColorTargetGroups();

        public virtual int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public virtual string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }

    /// <summary>
    /// Data-only define: createEffect and getColorTargetGroups both throw NotSupportedException.
    /// </summary>
    public class GeneratedAnimationDefine : AnimationDefine, System.ICloneable {

        public GeneratedAnimationDefine(long cardPoolId, int id, string name) : base(cardPoolId, id, name) {
        }

        public GeneratedAnimationDefine(int id, string name) : this(0, id, name) {
        }

        public override TableEffect createEffect(Transform parent)
        {
            throw new NotSupportedException();
        }

        public override ColorTargetGroup[] getColorTargetGroups()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Copies the fields one by one and clones the property dictionary through
        /// CollectionHelper; the non-generic ICloneable.Clone throws, so callers must use this
        /// typed method.
        /// </summary>
        public GeneratedAnimationDefine Clone() {
            var newDef = new GeneratedAnimationDefine(this.id, this.name);
            newDef.cardPoolId = this.cardPoolId;
            newDef.duration = this.duration;
            newDef.blockTime = this.blockTime;
            newDef.isPersistent = this.isPersistent;
            newDef.type = this.type;

            newDef._propDict = TouhouCardEngine.CollectionHelper.Clone(this._propDict);
            return newDef;
        }

        object System.ICloneable.Clone() => throw new NotSupportedException();
    }

    public class UnityAnimationDefine : AnimationDefine
    {
        public TableEffect prefab;
        public ColorTargetGroup[] colorTargets;

        public UnityAnimationDefine(long cardPoolId, int id, string name) : base(cardPoolId, id, name) {
        }

        public UnityAnimationDefine(int id, string name) : this(0, id, name){
        }

        public override TableEffect createEffect(Transform parent)
        {
            // Without a prefab no effect is created and null is returned.
            if (!prefab)
            {
                return null;
            }

            // The spawn point is the prefab's own position raised by its heightOffset, read as
            // local to the parent when one is given: a prefab at the origin with heightOffset 0.5
            // spawns at the parent's local (0, 0.5, 0).
            Vector3 pos = prefab.transform.position + Vector3.up * prefab.heightOffset;
            if (parent != null) {
                pos = parent.TransformPoint(pos);
            }

            Vector3 worldDirection = prefab.transform.forward;
            if (parent != null) {
                worldDirection = parent.TransformDirection(worldDirection);
            }
            Quaternion rotation = Quaternion.LookRotation(worldDirection);
            return UnityEngine.Object.Instantiate(prefab, pos, rotation, parent);
        }

        public override ColorTargetGroup[] getColorTargetGroups()
        {
            return colorTargets;
        }
    }

    public class EventEffectAnim : TableEffectAnim
    {
        /// <summary>
        /// Returned as the source id when the source position type is CardTempVar;
        /// targetTempVarCardId plays the same role for the target.
        /// </summary>
        public int sourceTempVarCardId;
        public int targetTempVarCardId;
        IEventArg eventArg;
        TouhouCardEngine.EventArg effectArg;
        SkinAnimationRef animRef;

        public EventEffectAnim(AnimationDefine define, IEventArg eventArg, TouhouCardEngine.EventArg effectArg, SkinAnimationRef animRef)
            : base(define, -1, -1)
        {
            this.define = define;
            this.eventArg = eventArg;
            this.effectArg = effectArg;
            this.animRef = animRef;
        }

        public override IEnumerator update(Game.BattleTable.BattleTableManager table)
        {
            // The default AnimationType leaves the ids and area untouched, Area effects take an
            // area from the table, and every other type resolves source and target ids before the
            // base update runs.
            switch (define.type) {
                case default(AnimationType):
                    break;
                case AnimationType.Area:
                    area = table.getEventSkinAnimArea(effectArg, eventArg);
                    break;
                default:
                    sourceCardId = getEventSkinAnimCardId(table, true);
                    targetCardId = getEventSkinAnimCardId(table, false);
                    break;
            }

            yield return base.update(table);
        }
        
        public override bool blockAnimInGroup(Game.BattleTable.TableAnimation other)
        {
            // Blocks a later animation with the same animRef under == while this animation's
            // elapsed _time is below the reference's blockSameTime.
            return other is EventEffectAnim evAnim && evAnim.animRef == this.animRef && _time < this.animRef.blockSameTime;
        }

        protected override void onEffectCreated(TableEffect effect)
        {
            // Applies the skin's colour changes to each new effect; modifyColors keeps only those
            // aimed at this define.
            effect.modifyColors(animRef.colorModifies);
        }

        public override IEnumerable<Game.BattleTable.TableAnimation> getGroupedAnimations(IEnumerable<Game.BattleTable.TableAnimation> following)
        {
            // AnimationDefine does not overload ==, so grouping needs the same define instance,
            // the same parent event and the same event argument type.
            return following.OfType<EventEffectAnim>().
                Where(a => a.define == define && a.eventArg.parent == eventArg.parent && a.eventArg.GetType() == eventArg.GetType());
        }

        int getEventSkinAnimCardId(Game.BattleTable.BattleTableManager table, bool isSource)
        {
            var positionType = isSource ? animRef.sourcePosition : animRef.targetPosition;
            var positionVar = isSource ? animRef.sourcePositionVarName : animRef.targetPositionVarName;

            // The card owning the triggered effect comes from effectArg's define, which must
            // implement IEffectEventDefine, or the cast gives null and the call throws.
            var card = (effectArg.define as IEffectEventDefine).getCard(effectArg);

            // The owner is looked up lazily, only for the Player and Opponent cases.
            System.Func<Player> toPlayer = () => THHCard.getOwner(card);
            switch (positionType) {
                case SkinPositionType.Player:
                    // Player and Opponent return the id of getMaster for that player, or -1 when
                    // it is null.
                    return THHPlayer.getMaster(toPlayer())?.id ?? -1;
                case SkinPositionType.Opponent:
                    return THHPlayer.getMaster(table.game.getOpponent(toPlayer()))?.id ?? -1;
                case SkinPositionType.SelfCard:
                    return card?.id ?? -1;

                // TargetCards prefers the event's own card; for effect trigger events it takes the
                // first entry of the named card array variable, and otherwise falls through to -1.
                case SkinPositionType.TargetCards:
                    if (eventArg.define is ICardEventDefine cardEventDefine) {
                        return cardEventDefine.getCard(eventArg)?.id ?? -1;
                    } else if (eventArg.define is EffectTriggerEventDefine) {
                        var cards = eventArg.getVar<Card[]>("目标卡牌");
                        if (cards != null && cards.Length > 0) {
                            return cards[0]?.id ?? -1;
                        }
                    }
                    break;
                case SkinPositionType.CardTempVar:
                    if (isSource)
                        return this.sourceTempVarCardId;
                    return this.targetTempVarCardId;

                case SkinPositionType.CardVarName:
                    var arg = eventArg as TouhouCardEngine.EventArg;
                    // Searches the named card variable on the event, then on each parent, for up
                    // to 100 levels; if only the grandparent holds it, the third pass returns its
                    // id.
                    for (int i = 0; i < 100; i++) { //No infinite loops for you
                        if (arg == null) {
                            break;
                        }
                        var namedCard = arg.getVar<Card>(positionVar);
                        if (namedCard != null) {
                            return namedCard.id;
                        }
                        arg = arg.parent as TouhouCardEngine.EventArg;
                    }
                    return -1;
                default:
                    return -1;
            }
            return -1;
        }
    }

    public static class SkinAnimationHelper
    {
        public static SkinAnimationRef getNodeAnimationRef(this Node node, ISkin skin) {
            var key = SkinAnimationRef.getNodeKey(node);
            // A node without a key gives null here, and no key or reference is created.
            if (string.IsNullOrEmpty(key)) {
                return null;
            }
            return skin.getAnimRef(key);
        }
        public static string getOrInitNodeAnimationKey(this Node node, ISkin skin) {
            var key = SkinAnimationRef.getNodeKey(node);
            if (string.IsNullOrEmpty(key)) {
                var allAnimRefs = skin.getAllAnimRefs();
                // New keys combine the current number of skin references with the node id, so 3
                // references and node 12 give AnimRef3_12; the key is stored on the node and
                // reused by later calls.
                key = $"AnimRef{allAnimRefs.Length}_{node.id}";
                SkinAnimationRef.setNodeKey(node, key);
            }
            return key;
        }

        public static SkinAnimationRef getOrInitNodeAnimationRef(this Node node, ISkin skin) {
            var key = getOrInitNodeAnimationKey(node, skin);
            var animRef = skin.getAnimRef(key);
            // When the skin has no reference for the key, one is created with DefineReference(0,
            // 0) and added to the skin.
            if (animRef == null) {
                animRef = new SkinAnimationRef(key, new DefineReference(0, 0));
                skin.addAnimRef(animRef);
            }

            return animRef;
        }
    }
}
