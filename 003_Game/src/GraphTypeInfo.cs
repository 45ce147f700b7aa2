/*
 * Value type that pairs a runtime Type with its name, a portType flag and a display color.
 */
using System;
using UnityEngine;

namespace Game
{
    public struct GraphTypeInfo
    {
        public Type type;
        public string typeName;
        public bool portType;
        public Color color;

    }
}
