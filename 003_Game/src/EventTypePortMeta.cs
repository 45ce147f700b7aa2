/*
 * Port metadata holding the event type taken from a NodeParamEventTypeAttribute.
 */
using System;
using TouhouCardEngine;

namespace Game
{
  public class EventTypePortMeta : IPortMeta
  {
    public EventTypePortMeta(NodeParamEventTypeAttribute attr) => this.eventType = attr.eventType;

    public Type eventType { get; }
  }
}
