/*
 * Looks up and names event definitions and their trigger times for the editor. Definitions are
 * matched by event name or by any of their obsolete names, and each definition yields a Before and
 * an After trigger time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using TouhouCardEngine;
using TouhouCardEngine.Shared;

namespace Game
{
  public static class EventDefineHelper
  {
    /// <summary>
    /// Returns the position of the first definition whose eventName matches exactly, or -1 when
    /// none does; obsolete names are not checked here.
    /// </summary>
    public static int getEventTypeIndex(this IEnumerable<EventDefine> list, string eventName)
    {
      int index = 0;
      foreach (EventDefine eventDefine in list)
      {
        if (eventDefine.eventName == eventName)
          return index;
        ++index;
      }
      return -1;
    }

    /// <summary>
    /// ElementAt throws when index is outside the list, including the -1 that getEventTypeIndex
    /// returns.
    /// </summary>
    public static string getEventTypeNameByIndex(this IEnumerable<EventDefine> list, int index) => list.ElementAt(index).eventName;

    public static string[] getEventTypeNames(this IEnumerable<EventDefine> list) => list.Select(e => e.eventName).ToArray();

    public static EventDefine FindEventDefine(
      this IEnumerable<EventDefine> list,
      string eventTypeName)
    {
      // Returns the first definition matching by current name or by an obsolete name, or null when
      // none matches.
      return list.FirstOrDefault(e => e.eventName == eventTypeName || e.obsoleteNames != null && e.obsoleteNames.Contains(eventTypeName));
    }

    public static EventDefine FindEventDefine(
      this IEnumerable<EventDefine> list,
      EventReference eventRef)
    {
      // The card pool id must match, whether the name is the current one or an obsolete one.
      return list.FirstOrDefault(e => e.cardPoolId == eventRef.cardPoolId && (e.eventName == eventRef.eventName || e.obsoleteNames != null && e.obsoleteNames.Contains(eventRef.eventName)));
    }

    public static EventTriggerTime getEventTriggerTimeByName(
      this IEnumerable<EventDefine> list,
      string triggerTimeName)
    {
      // Both searches run in full, but a Before match wins over an After match even when they come
      // from different definitions; null is returned when neither matches.
      EventDefine beforeDefine = list.FirstOrDefault(e => EventHelper.getNameBefore(e.eventName) == triggerTimeName || e.obsoleteNames != null && e.obsoleteNames.Any(n => EventHelper.getNameBefore(n) == triggerTimeName));
      EventDefine afterDefine = list.FirstOrDefault(e => EventHelper.getNameAfter(e.eventName) == triggerTimeName || e.obsoleteNames != null && e.obsoleteNames.Any(n => EventHelper.getNameAfter(n) == triggerTimeName));
      if (beforeDefine != null)
        return new EventTriggerTime(beforeDefine, EventTriggerTimeType.Before);
      return afterDefine != null ? new EventTriggerTime(afterDefine, EventTriggerTimeType.After) : null;
    }

    /// <summary>
    /// Produces two entries per definition, Before then After, so entries 2k and 2k+1 belong to the
    /// k-th definition.
    /// </summary>
    public static EventTriggerTime[] getEventTriggerTimes(this IEnumerable<EventDefine> list)
    {
      List<EventTriggerTime> eventTriggerTimeList = new List<EventTriggerTime>();
      foreach (EventDefine eventDefine in list)
      {
        eventTriggerTimeList.Add(new EventTriggerTime(eventDefine, EventTriggerTimeType.Before));
        eventTriggerTimeList.Add(new EventTriggerTime(eventDefine, EventTriggerTimeType.After));
      }
      return eventTriggerTimeList.ToArray();
    }

    public static string[] getEventTypeNamesForEditor(
      this IEnumerable<EventDefine> list,
      MainManager main)
    {
      EventManager eventManager = main.eventManager;
      // The translation is done by the main manager's eventManager, captured once before mapping.
      return list.Select(e => eventManager.translateEventDefineNameForEditor(e)).ToArray();
    }

    /// <summary>
    /// Compares with EventTriggerTime's == operator and returns -1 when no entry matches.
    /// </summary>
    public static int getEventTriggerTimeIndex(
      this IEnumerable<EventTriggerTime> list,
      EventTriggerTime triggerTime)
    {
      int index = 0;
      foreach (EventTriggerTime eventTriggerTime in list)
      {
        if (eventTriggerTime == triggerTime)
          return index;
        ++index;
      }
      return -1;
    }

    public static string[] getEventTriggerTimeNames(this IEnumerable<EventTriggerTime> list) => list.Select(e => e.getTimeName()).ToArray();

    public static string[] getEventTriggerTimeNamesForEditor(
      this IEnumerable<EventTriggerTime> list,
      MainManager main)
    {
      EventManager eventManager = main.eventManager;
      // Names come out in the same order as the list, so editor labels line up with
      // getEventTriggerTimeIndex positions.
      return list.Select(e => eventManager.translateEventTriggerTimeNameForEditor(e)).ToArray();
    }
  }
}
