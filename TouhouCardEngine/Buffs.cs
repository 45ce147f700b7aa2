/*
 * Describes cards' buffs by reference, define and instance, and the modifiers that change a card's
 * properties. A BuffReference names a BuffDefine by card pool and id. The define holds the list of
 * PropModifiers and Effects. A Buff is one placement of a define on a card, with its own property
 * dictionary. A modifier's value is either its defaultValue or, when relatedPropName is set, the
 * buff's property of that name. PropModifier<T> converts untyped property values to T through
 * PropHelper before handing them to the typed calcGeneric, so a subclass such as IntPropModifier
 * only works with its own type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    /// <summary>
    /// Points at a buff define by its card pool and id.
    /// </summary>
    [Serializable]
    public class BuffReference : IEquatable<BuffReference>
    {
        public long cardPoolId;
        public int defineId;
        public BuffReference() { }
        public BuffReference(long cardPoolId, int defineId)
        {
            this.cardPoolId = cardPoolId;
            this.defineId = defineId;
        }
        public BuffReference Clone() => new BuffReference(cardPoolId, defineId);
        /// <summary>
        /// Two references are equal when both the pool and the id match. GetHashCode combines the
        /// same two fields, so equal references land in the same bucket when used as dictionary or
        /// set keys.
        /// </summary>
        public bool Equals(BuffReference other) => other is not null && other.cardPoolId == cardPoolId && other.defineId == defineId;
        public override bool Equals(object obj) => obj is BuffReference other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(cardPoolId, defineId);
        /// <summary>
        /// The left side is tested for null before Equals is called, so two null references compare
        /// equal and a null on either side alone compares unequal.
        /// </summary>
        public static bool operator ==(BuffReference a, BuffReference b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(BuffReference a, BuffReference b) => !(a == b);
        public override string ToString() => $"{cardPoolId}:{defineId}";
    }

    /// <summary>
    /// A buff define that every card of a game is born with.
    /// </summary>
    public interface IInnateBuffDefine
    {
    }

    /// <summary>
    /// What a kind of buff does: the property modifiers and the effects it brings to a card.
    /// </summary>
    public class BuffDefine
    {
        public BuffDefine() { }
        public BuffDefine(int id)
        {
            this.id = id;
        }
        public BuffDefine(int id, params PropModifier[] modifiers) : this(id)
        {
            propModifierList.AddRange(modifiers);
        }
        public int id;
        public long cardPoolId;
        public List<PropModifier> propModifierList = new List<PropModifier>();
        public List<Effect> effectList = new List<Effect>();
        /// <summary>
        /// Hands back a new array, so a caller that changes the array leaves effectList as it was;
        /// subclasses may override this to supply effects another way.
        /// </summary>
        public virtual Effect[] getEffects() => effectList.ToArray();
        public BuffReference getDefineRef() => new BuffReference(cardPoolId, id);
        /// <summary>
        /// Each modifier and effect is cloned through its own Clone, so changing the copy's lists
        /// or their items does not touch this define.
        /// </summary>
        public virtual BuffDefine Clone()
        {
            return new BuffDefine(id, propModifierList.Select(m => m.Clone()).ToArray())
            {
                cardPoolId = cardPoolId,
                effectList = effectList.Select(e => e.Clone()).ToList()
            };
        }
        public override string ToString() => $"Buff({cardPoolId}:{id})";
    }

    /// <summary>
    /// A buff define of a card pool, written in the effect editor.
    /// </summary>
    public class GeneratedBuffDefine : BuffDefine
    {
    }

    /// <summary>
    /// One buff on one card, with its own properties that modifiers may read (relatedPropName).
    /// </summary>
    public class Buff : IBuff
    {
        public Buff(BuffDefine define)
        {
            this.define = define;
        }
        public BuffDefine define { get; }
        public int instanceID { get; internal set; }
        public Card card { get; internal set; }
        public bool isDisabled { get; set; }
        public bool canClone = true;
        /// <summary>
        /// A buff with no define reads as pool 0, with no modifiers and no effects, rather than
        /// throwing.
        /// </summary>
        public long cardPoolId => define?.cardPoolId ?? 0;
        public BuffReference getDefineRef() => define?.getDefineRef();
        public PropModifier[] getModifiers() => define?.propModifierList.ToArray() ?? new PropModifier[0];
        public Effect[] getEffects() => define?.getEffects() ?? new Effect[0];
        public T getProp<T>(string propName) => PropHelper.convert<T>(getProp(propName));
        /// <summary>
        /// A null name returns null without reaching the dictionary, which would throw on a null
        /// key; a name never set also gives null.
        /// </summary>
        public object getProp(string propName) => propName != null && propDict.TryGetValue(propName, out var value) ? value : null;
        public void setPropRaw(string propName, object value) => propDict[propName] = value;
        public string[] getPropNames() => propDict.Keys.ToArray();
        /// <summary>
        /// Visibility is changed through the event define, not by writing invisibleProps here;
        /// isPropInvisibleTo only reads the (property, player) pairs in that set.
        /// </summary>
        public Task<EventArg> setPropInvisibleTo(CardEngine game, string propName, Player player, bool invisible) => ChangeBuffPropVisibilityEventDefine.doEvent(game, this, propName, player, invisible);
        public bool isPropInvisibleTo(string propName, Player player) => invisibleProps.Contains((propName, player));
        internal HashSet<(string, Player)> invisibleProps = new HashSet<(string, Player)>();
        /// <summary>
        /// The copy shares the same define object and takes canClone and a shallow copy of the
        /// properties. Its instanceID, card, isDisabled and invisibleProps start fresh.
        /// </summary>
        public Buff clone()
        {
            var buff = new Buff(define) { canClone = canClone };
            foreach (var pair in propDict)
                buff.propDict[pair.Key] = pair.Value;
            return buff;
        }
        public override string ToString() => $"{define}#{instanceID}";
        readonly Dictionary<string, object> propDict = new Dictionary<string, object>();
    }

    /// <summary>
    /// Changes one property of the card a buff lies on. The value is the modifier's own,
    /// or the buff's property named by relatedPropName.
    /// </summary>
    public abstract class PropModifier
    {
        public string propertyName;
        public string relatedPropName;
        public string getPropName() => propertyName;
        public abstract object getValue(Buff buff);
        public abstract object calc(IGame game, ICardData card, object prop, object value);
        public virtual Task beforeAdd(IGame game, Card card, Buff buff) => Task.CompletedTask;
        public virtual Task afterAdd(IGame game, Card card, Buff buff) => Task.CompletedTask;
        public virtual Task beforeRemove(IGame game, Card card, Buff buff) => Task.CompletedTask;
        public virtual Task afterRemove(IGame game, Card card, Buff buff) => Task.CompletedTask;
        public abstract Task updateValue(IGame game, Card card, Buff buff, object beforeValue);
        public abstract PropModifier Clone();
    }

    public abstract class PropModifier<T> : PropModifier
    {
        public T defaultValue;
        /// <summary>
        /// When relatedPropName is set and a buff is given, the buff's property wins:
        /// relatedPropName "x" with the buff's x at 3 gives 3, whatever defaultValue holds. With no
        /// buff, or an empty name, defaultValue is used.
        /// </summary>
        public virtual T getValueGeneric(Buff buff)
        {
            if (!string.IsNullOrEmpty(relatedPropName) && buff != null)
                return buff.getProp<T>(relatedPropName);
            return defaultValue;
        }
        public override object getValue(Buff buff) => getValueGeneric(buff);
        public abstract T calcGeneric(IGame game, ICardData card, T prop, T value);
        /// <summary>
        /// Both the card's current value and the modifier's value go through
        /// PropHelper.convert&lt;T&gt;, so calcGeneric always receives typed arguments.
        /// </summary>
        public override object calc(IGame game, ICardData card, object prop, object value)
        {
            return calcGeneric(game, card, PropHelper.convert<T>(prop), PropHelper.convert<T>(value));
        }
        public virtual Task updateModifierValue(IGame game, Card card, Buff buff, T beforeValue) => Task.CompletedTask;
        public override Task updateValue(IGame game, Card card, Buff buff, object beforeValue)
        {
            return updateModifierValue(game, card, buff, PropHelper.convert<T>(beforeValue));
        }
        public override string ToString() => $"{getPropName()}:{defaultValue}";
    }

    /// <summary>
    /// Adds its value to an int property, or sets the property to it when isSet.
    /// </summary>
    public class IntPropModifier : PropModifier<int>
    {
        public bool isSet;
        public IntPropModifier(string propName, int value) : this(propName, value, false)
        {
        }
        public IntPropModifier(string propName, int value, bool isSet)
        {
            propertyName = propName;
            defaultValue = value;
            this.isSet = isSet;
        }
        /// <summary>
        /// With prop 5 and value 2, adding gives 7 and isSet gives 2.
        /// </summary>
        public override int calcGeneric(IGame game, ICardData card, int prop, int value)
        {
            return isSet ? value : prop + value;
        }
        /// <summary>
        /// relatedPropName is carried over, so the clone still reads its value from the buff's
        /// property.
        /// </summary>
        public override PropModifier Clone() => new IntPropModifier(propertyName, defaultValue, isSet) { relatedPropName = relatedPropName };
        public override string ToString()
        {
            // Shows "atk=<x>" for a value read from a buff property, "atk=2" when the property is
            // set, and "atk+2" when the value is added.
            if (!string.IsNullOrEmpty(relatedPropName))
                return getPropName() + "=<" + relatedPropName + ">";
            return isSet ? $"{getPropName()}={defaultValue}" : $"{getPropName()}+{defaultValue}";
        }
    }
}
