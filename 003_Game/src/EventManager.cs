/*
 * Names events and their trigger times in the effect editor. An event's editor name is the
 * StringTable text whose EDITOR_EVENT_NAME_ constant is named after the event (TurnStart reads
 * EDITOR_EVENT_NAME_TURN_START, or after the text's own name where the two differ); an event
 * with no such text keeps its own name.
 */
using System;
using System.Collections.Generic;
using TouhouCardEngine;

namespace Game
{
    public class EventManager
    {
        static readonly Dictionary<string, string> editorNames = StringTable.getTextsByName("EDITOR_EVENT_NAME_");
        static readonly Dictionary<string, string> textNames = new Dictionary<string, string>
        {
            { "SETARMOR", "ARMORCHANGE" }, { "SETCARDDEFINE", "SETDEFINE" }, { "BUFFPROPERTYCHANGE", "BUFFPROPCHANGE" }
        };

        /// <summary>
        /// The event an event-trigger action of a card pool raises; the action raises it from then on.
        /// </summary>
        public EventDefine generateEventDefineForActionDefine(GeneratedActionDefine define)
        {
            var eventDefine = new GeneratedEventDefine(define);
            define.eventDefine = eventDefine;
            return eventDefine;
        }
        public string translateEventDefineNameForEditor(EventDefine define) => translateEventNameForEditor(define?.eventName);
        /// <summary>
        /// "{0}时" before the event and "{0}后" after it.
        /// </summary>
        public string translateEventTriggerTimeNameForEditor(EventTriggerTime triggerTime)
        {
            var template = triggerTime.type == EventTriggerTimeType.Before ? StringTable.EDITOR_EVENT_NAME_BEFORE_TEMPLATE : StringTable.EDITOR_EVENT_NAME_AFTER_TEMPLATE;
            return string.Format(template, translateEventNameForEditor(triggerTime.eventRef?.eventName));
        }
        string translateEventNameForEditor(string eventName)
        {
            if (eventName == null)
                return StringTable.EDITOR_EVENT_NAME_UNKNOWN;
            var key = eventName.ToUpperInvariant();
            return editorNames.TryGetValue(textNames.TryGetValue(key, out var textName) ? textName : key, out var name) ? name : eventName;
        }
    }
}
