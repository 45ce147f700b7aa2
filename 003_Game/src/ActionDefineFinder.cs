/*
 * Signature for a lookup that returns an ActionDefine for a given action reference and name.
 */
using TouhouCardEngine;

namespace Game
{
    public delegate ActionDefine ActionDefineFinder(ActionReference actRef, string name);
}
