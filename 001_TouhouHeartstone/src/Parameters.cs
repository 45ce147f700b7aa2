/*
 * Declares a delegate that tests a card against a CardEngine, returning a bool.
 */
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public delegate bool CheckConditionDelegate(CardEngine game, Card card);
}
