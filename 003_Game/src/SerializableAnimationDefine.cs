/*
 * An animation define of a card pool in MessagePack form: its id, name, timing, kind and
 * properties. SerializableActionNodeGraphInfo is the place of an old graph list that is no
 * longer read or written.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Animations;

namespace Game
{
    /// <summary>
    /// Integer keys are positions in the MessagePack array. Existing keys keep their numbers, and a
    /// new field takes the next free key.
    /// </summary>
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableAnimationDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public string name;
        [Key(2)]
        public float duration;
        [Key(3)]
        public float blockTime;
        [Key(4)]
        public bool isPersistent;
        [Key(5)]
        public AnimationType type;
        /// <summary>
        /// Values are kept untyped, by property name. toAnimDefine hands each one back through
        /// setProp.
        /// </summary>
        [Key(6)]
        public Dictionary<string, object> props = new Dictionary<string, object>();

        public SerializableAnimationDefine()
        {
        }
        public SerializableAnimationDefine(GeneratedAnimationDefine define)
        {
            id = define.id;
            name = define.name;
            duration = define.duration;
            blockTime = define.blockTime;
            isPersistent = define.isPersistent;
            type = define.type;
            // Each name from getPropNames is read through getProp<object>. ToDictionary throws if
            // the same name comes twice.
            props = define.getPropNames().ToDictionary(n => n, n => define.getProp<object>(n));
        }

        public GeneratedAnimationDefine toAnimDefine()
        {
            // The constructor takes the id and name, and the initializer sets the timing and kind
            // after it.
            var define = new GeneratedAnimationDefine(id, name)
            {
                duration = duration,
                blockTime = blockTime,
                isPersistent = isPersistent,
                type = type,
            };
            // Properties are set after the other fields, in the dictionary's order.
            foreach (var pair in props)
                define.setProp(pair.Key, pair.Value);
            return define;
        }
    }

    /// <summary>
    /// Has no members, so nothing is written or read through it.
    /// </summary>
    [Obsolete]
    [Serializable]
    public class SerializableActionNodeGraphInfo
    {
    }
}
