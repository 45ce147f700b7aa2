/*
 * Signature for a lookup that returns the EventDefine for a given event reference.
 */
using TouhouCardEngine;

namespace Game
{
    public delegate EventDefine EventTriggerTimeFinder(EventReference eventRef);
}
