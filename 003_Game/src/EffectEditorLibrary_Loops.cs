/*
 * Runs visual-script action blocks repeatedly and filters arrays through a condition node. Each
 * helper reads the condition's result from the first value output of the condition's node and
 * evaluates it through the CardEngine, inside a scope that is entered just before the evaluation
 * and exited just after. Per-iteration values (the repeat count, the current card or element) are
 * written to this node's named output ports, so the action or condition graph can read them while
 * it runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;

namespace Game
{
  public static partial class EffectEditorLibrary
  {
    /// <summary>
    /// Does nothing unless an action is given and maxRepeatTime is positive; otherwise the body
    /// runs at least once, as a do-while. The condition is checked after each run, so with a cap of
    /// 3 and a condition that first returns true after the second run, the action runs exactly
    /// twice.
    /// </summary>
    public static async Task loop(
      ControlInput action,
      ControlInput condition,
      int maxRepeatTime,
      Flow flow,
      CardEngine game,
      ActionNode node)
    {
      if (action != null && maxRepeatTime > 0)
      {
        int repeatTime = 0;
        bool isEnd = false;
        ValueOutput port = node.getOutputPort<ValueOutput>("repeatTime");
        // Null when no condition is connected, which leaves the repeat cap as the only stop.
        ValueOutput condOut = condition?.node.getOutputPorts<ValueOutput>()?.FirstOrDefault();
        do
        {
          repeatTime++;
          isEnd = false;
          flow.EnterScope();
          // The count is 1-based, so the first pass sees repeatTime 1.
          flow.setValue(port, repeatTime, null);
          await game.runActions(flow, action);
          if (condOut != null && await game.getValue<bool>(flow, condOut))
            isEnd = true;
          flow.ExitScope();
        }
        while (repeatTime < maxRepeatTime && !isEnd);
      }
    }

    /// <summary>
    /// Unlike loop, the action and the condition each run in their own scope, and the action's
    /// scope is marked as looping first so the actions can set a loop state on it.
    /// </summary>
    public static async Task infiniteLoop(
      ControlInput action,
      int maxRepeatTime,
      NodeValueRef<bool> condition,
      Flow flow,
      CardEngine game,
      ActionNode node)
    {
      if (action != null && maxRepeatTime > 0)
      {
        int repeatTime = 0;
        ValueOutput port = node.getOutputPort<ValueOutput>("repeatTime");
        while (true)
        {
          repeatTime++;
          bool isEnd = false;
          flow.setValue(port, repeatTime, null);
          FlowScope scope = flow.EnterScope();
          setScopeLooping(scope);
          await game.runActions(flow, action);
          // Read before ExitScope, while the scope is still the one the actions ran in.
          int scopeLoopState = getScopeLoopState(scope);
          flow.ExitScope();
          flow.EnterScope();
          if (condition.outputPort != null && await condition.getValue(flow, null))
            isEnd = true;
          flow.ExitScope();
          // A broken loop state ends the loop at once, whatever the repeat cap or the condition say.
          if (scopeLoopState == SCOPE_LOOP_STATE_BROKEN)
            break;
          if (repeatTime >= maxRepeatTime || isEnd)
            break;
        }
      }
    }

    /// <summary>
    /// A null array gives an empty array; with no condition connected every card is kept, in the
    /// original order.
    /// </summary>
    public static async Task<Card[]> filter(
      this Card[] cards,
      ControlInput condition,
      ActionNode node,
      Flow flow,
      CardEngine game)
    {
      List<Card> result = new List<Card>();
      if (cards != null)
      {
        ValueOutput cardOut = condition?.node.getOutputPorts<ValueOutput>()?.FirstOrDefault();
        ValueOutput filteringCardOut = node.getOutputPort<ValueOutput>("filteringCard");
        for (int i = 0; i < cards.Length; ++i)
        {
          bool keep = true;
          if (cardOut != null)
          {
            flow.EnterScope();
            // The current card goes to the "filteringCard" port inside the new scope, so the
            // condition graph evaluates against that card.
            flow.setValue(filteringCardOut, cards[i], null);
            keep = await game.getValue<bool>(flow, cardOut);
            flow.ExitScope();
          }
          if (keep)
            result.Add(cards[i]);
        }
      }
      return result.ToArray();
    }

    /// <summary>
    /// Walks the owner's deck and keeps each card for which the condition returns true, with the card
    /// on the node's "filteringCard" port; every deck card is kept when no condition is connected.
    /// </summary>
    public static async Task<Card[]> card_filter(
      this Card card,
      ControlInput condition,
      ActionNode node,
      CardEngine game,
      Flow flow)
    {
      Pile deck = THHPlayer.getDeck(card.owner);
      List<Card> result = new List<Card>();
      ValueOutput cardOut = condition?.node.getOutputPorts<ValueOutput>()?.FirstOrDefault();
      ValueOutput filteringCardOut = node.getOutputPort<ValueOutput>("filteringCard");
      for (int i = 0; i < deck.count; ++i)
      {
        bool keep = true;
        if (cardOut != null)
        {
          flow.EnterScope();
          flow.setValue(filteringCardOut, deck[i], null);
          keep = await game.getValue<bool>(flow, cardOut);
          flow.ExitScope();
        }
        if (keep)
          result.Add(deck[i]);
      }
      return result.ToArray();
    }

    /// <summary>
    /// Same contract as the card filter, but the current item is exposed on the "element" port and
    /// is written before the evaluation scope is entered.
    /// </summary>
    public static async Task<object[]> filter(
      this object[] array,
      ControlInput condition,
      ActionNode node,
      Flow flow,
      CardEngine game)
    {
      List<object> result = new List<object>();
      if (array != null)
      {
        ValueOutput filterOut = node.getOutputPort<ValueOutput>("element");
        ValueOutput cardOut = condition?.node.getOutputPorts<ValueOutput>()?.FirstOrDefault();
        for (int i = 0; i < array.Length; ++i)
        {
          object element = array[i];
          flow.setValue(filterOut, element, null);
          bool keep = true;
          if (cardOut != null)
          {
            flow.EnterScope();
            keep = await game.getValue<bool>(flow, cardOut);
            flow.ExitScope();
          }
          if (keep)
            result.Add(element);
        }
      }
      return result.ToArray();
    }
  }
}
