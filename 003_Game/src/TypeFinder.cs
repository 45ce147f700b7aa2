/*
 * Signature for a lookup that returns the type that a saved port names.
 */
using System;

namespace Game
{
    public delegate Type TypeFinder(string typeName);
}
