/*
 * Describes how an event is shown: its card, targets, player, text and log item name. Most members
 * take a viewer, but getPlayer and the two log item name members do not, so their results cannot
 * vary by viewer.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public interface IDescribableEventDefine
    {
        DescribableCard getCard(IGame game, EventArg eventArg, IPlayer viewer);
        DescribableCard[] getTargets(IGame game, EventArg eventArg, IPlayer viewer);
        Player getPlayer(IGame game, EventArg eventArg);
        string toString(IGame game, EventArg eventArg, IPlayer viewer);
        object[] localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer);
        string localizeTemplateString(IGame game, EventArg eventArg, IPlayer viewer);
        object[] localizeLogItemNameArgs(IGame game, EventArg eventArg);
        string localizeLogItemNameTemplate(IGame game, EventArg eventArg);
    }
}
