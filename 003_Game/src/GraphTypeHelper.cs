/*
 * How graph nodes compare values and find the types that graphs name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;

namespace Game
{
    public static class GraphTypeHelper
    {
        /// <summary>
        /// Graph values are equal when what they stand for is: a snapshot stands for its card, a named constant for its name.
        /// </summary>
        public static readonly IEqualityComparer<object> graphEqualityComparer = new GraphEqualityComparer();
        /// <summary>
        /// Whether each element of the subset is in the set.
        /// </summary>
        public static bool isSubset(this object[] set, object[] subset) => subset.All(e => set.Contains(e, graphEqualityComparer));

        class GraphEqualityComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => object.Equals(unwrap(x), unwrap(y));
            public int GetHashCode(object obj) => unwrap(obj)?.GetHashCode() ?? 0;
            static object unwrap(object value) => value is CardSnapshot snapshot ? snapshot.card : value is NodeConstProxyString name ? name.value : value;
        }
    }

    public static class GraphTypes
    {
        /// <summary>
        /// The type of the game's code that has the name, short or full.
        /// </summary>
        public static Type getTypeByName(string typeName)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            return assemblies.Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
                ?? assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName);
        }
    }
}
