/*
 * Card and buff defines of a card pool in MessagePack form: a card by its id, type and
 * properties, a buff by its id and property modifiers, and both by their effects, each effect by
 * its kind, name, properties and graph. Reading them back defines the graphs' nodes through the
 * node definer; the caller stamps the card pool id.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableCardDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public string type;
        /// <summary>
        /// The constructor copies the define's dictionary, so later changes to the define do not
        /// reach this copy.
        /// </summary>
        [Key(2)]
        public Dictionary<string, object> props = new Dictionary<string, object>();
        [Key(3)]
        public List<SerializableEffect> effects = new List<SerializableEffect>();

        public SerializableCardDefine()
        {
        }
        public SerializableCardDefine(CardDefine define)
        {
            id = define.id;
            type = define.type;
            props = new Dictionary<string, object>(define.propDict);
            // Only the effects that getGeneratedEffects gives are written, and only these come
            // back on reading.
            effects = define.getGeneratedEffects().Select(e => new SerializableEffect(e)).ToList();
        }

        public CardDefine toCardDefine(INodeDefiner nodeDefiner)
        {
            // Every effect's graph is built, defined through nodeDefiner and joined here, one
            // effect after another, before the card define exists.
            return new CardDefine(0, id, type, props, effects.Select(e => e.toEffect(nodeDefiner)).ToArray());
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableBuffDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public List<SerializablePropModifier> modifiers = new List<SerializablePropModifier>();
        [Key(2)]
        public List<SerializableEffect> effects = new List<SerializableEffect>();

        public SerializableBuffDefine()
        {
        }
        public SerializableBuffDefine(GeneratedBuffDefine define)
        {
            id = define.id;
            modifiers = define.propModifierList.Select(m => new SerializablePropModifier(m)).ToList();
            // OfType keeps only GeneratedEffect entries. Effects of any other kind are dropped and
            // are missing after reading.
            effects = define.effectList.OfType<GeneratedEffect>().Select(e => new SerializableEffect(e)).ToList();
        }

        public GeneratedBuffDefine toGeneratedBuffDefine(INodeDefiner nodeDefiner)
        {
            // Modifiers are restored before effects, each list in its stored order.
            var define = new GeneratedBuffDefine { id = id };
            define.propModifierList.AddRange(modifiers.Select(m => m.toModifier()));
            define.effectList.AddRange(effects.Select(e => e.toEffect(nodeDefiner)));
            return define;
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableEffect
    {
        /// <summary>
        /// This is the short class name. toEffect accepts only GeneratedActiveEffect,
        /// GeneratedEventEffect, GeneratedAura and GeneratedPassiveEffect, and throws
        /// NotSupportedException for any other name.
        /// </summary>
        [Key(0)]
        public string type;
        [Key(1)]
        public string name;
        [Key(2)]
        public Dictionary<string, object> props = new Dictionary<string, object>();
        [Key(3)]
        public SerializableActionNodeGraph graph;

        public SerializableEffect()
        {
        }
        public SerializableEffect(GeneratedEffect effect)
        {
            type = effect.GetType().Name;
            name = effect.name;
            props = new Dictionary<string, object>(effect.propDict);
            graph = new SerializableActionNodeGraph(effect.graph);
        }

        public GeneratedEffect toEffect(INodeDefiner nodeDefiner)
        {
            // The graph is defined and joined before the type is checked. An unknown type
            // therefore throws only after nodeDefiner has run over the graph.
            var actionGraph = graph.toActionGraph(nodeDefiner);
            GeneratedEffect effect = type switch
            {
                nameof(GeneratedActiveEffect) => new GeneratedActiveEffect(actionGraph),
                nameof(GeneratedEventEffect) => new GeneratedEventEffect(actionGraph),
                nameof(GeneratedAura) => new GeneratedAura(actionGraph),
                nameof(GeneratedPassiveEffect) => new GeneratedPassiveEffect(actionGraph),
                _ => throw new NotSupportedException($"无法读取效果类型{type}"),
            };
            effect.name = name;
            // The effect gets its own copy of the properties rather than this object's dictionary.
            effect.propDict = new Dictionary<string, object>(props);
            return effect;
        }
    }

    /// <summary>
    /// A property modifier by its type and the values of its public fields; it is made again without its constructor.
    /// </summary>
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializablePropModifier
    {
        /// <summary>
        /// The full name is looked up through GraphTypes.getTypeByName. It tries that name in every
        /// loaded assembly and then falls back to short names.
        /// </summary>
        [Key(0)]
        public string typeName;
        /// <summary>
        /// Public instance fields only, by name. Private fields and properties are not kept.
        /// </summary>
        [Key(1)]
        public Dictionary<string, object> fields = new Dictionary<string, object>();

        public SerializablePropModifier()
        {
        }
        public SerializablePropModifier(PropModifier modifier)
        {
            typeName = modifier.GetType().FullName;
            foreach (var field in modifier.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                fields[field.Name] = field.GetValue(modifier);
        }

        public PropModifier toModifier()
        {
            // A name that no loaded assembly has gives null here, and GetUninitializedObject then
            // throws.
            var type = GraphTypes.getTypeByName(typeName);
            // No constructor or field initializer runs, so any field missing from fields stays
            // zero or null.
            var modifier = (PropModifier)RuntimeHelpers.GetUninitializedObject(type);
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // An IConvertible value of another type is converted to the field's type, for
                // example a long 3 read for an int field becomes int 3. A value that already fits
                // is set as it is.
                if (fields.TryGetValue(field.Name, out var value))
                    field.SetValue(modifier, value is IConvertible && !field.FieldType.IsInstanceOfType(value) ? Convert.ChangeType(value, field.FieldType) : value);
            }
            return modifier;
        }
    }
}
