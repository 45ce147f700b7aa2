/*
 * Marks a node parameter or return value with the event type it carries and turns that into port
 * metadata for the editor.
 */
using System;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace Game
{
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
  public class NodeParamEventTypeAttribute : NodeParamMetaAttribute
  {
    public NodeParamEventTypeAttribute(Type eventType) => this.eventType = eventType;

    public Type eventType { get; }

    /// <summary>
    /// The port metadata copies eventType from this attribute.
    /// </summary>
    public override IPortMeta toPortMeta() => new EventTypePortMeta(this);
  }
}
