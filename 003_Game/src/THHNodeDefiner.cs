/*
 * Defines the nodes of graphs read back from saved data with the finders given to it: one for
 * action defines by reference and name, one for event defines by reference.
 */
using TouhouCardEngine;

namespace Game
{
    public class THHNodeDefiner : INodeDefiner
    {
        readonly ActionDefineFinder actionDefineFinder;
        readonly EventTriggerTimeFinder eventDefineFinder;

        public THHNodeDefiner(ActionDefineFinder actionDefineFinder, EventTriggerTimeFinder eventDefineFinder)
        {
            this.actionDefineFinder = actionDefineFinder;
            this.eventDefineFinder = eventDefineFinder;
        }

        public ActionDefine findActionDefine(ActionReference actRef, string name) => actionDefineFinder(actRef, name);
        public EventDefine findEventDefine(EventReference eventRef) => eventDefineFinder(eventRef);
    }
}
