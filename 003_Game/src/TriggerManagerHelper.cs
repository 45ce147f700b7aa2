/*
 * Selects recorded events by how many turn starts back they happen, returning them oldest first.
 */
using System.Collections.Generic;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;

namespace Game
{
  public static class TriggerManagerHelper
  {
    public static EventArg[] getEventsThisTurn(this ITriggerManager triggers) => triggers.getEventsInTurnsBefore(0, 0);

    /// <summary>
    /// Walks the record from newest to oldest, counting TurnStart events passed; events are kept
    /// while the count is between nearer and farther, the turn-start event itself included. With 0
    /// and 0 this gives the current turn from its start event onward; with 1 and 1 it gives only
    /// the previous turn.
    /// </summary>
    public static EventArg[] getEventsInTurnsBefore(
      this ITriggerManager triggers,
      int farther,
      int nearer)
    {
      IEventArg[] recordedEvents = triggers.getRecordedEvents(false, false);
      List<EventArg> eventArgList = new List<EventArg>();
      int turnStarts = 0;
      for (int index = recordedEvents.Length - 1; index >= 0; --index)
      {
        if (recordedEvents[index] is EventArg eventArg)
        {
          if (turnStarts >= nearer && turnStarts <= farther)
            eventArgList.Insert(0, eventArg);
          if (turnStarts <= farther)
          {
            if (eventArg.define is TurnStartEventDefine)
              ++turnStarts;
          }
          else
            break;
        }
      }
      return eventArgList.ToArray();
    }
  }
}
