/*
 * Two small interfaces: one exposes a control output port, one an entry node.
 */
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public interface IEntryNode
    {
        ControlOutput getActionOutputPort();
    }

    public interface IEntryNodeEffect
    {
        Node entryNode { get; }
    }
}
