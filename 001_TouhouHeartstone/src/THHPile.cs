using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// Moving cards between a player's piles.
    /// </summary>
    public static class THHPile
    {
        /// <summary>
        /// The piles where a card is in play; a card that leaves them forgets what happened to it there.
        /// </summary>
        static readonly string[] inPlayPiles = { "Master", "Field", "Item", "Head" };

        public static Task<EventArg> moveTo(this Pile from, CardEngine game, Card card, Pile to, int position = -1)
        {
            return MoveCardEventDefine.doEvent(game, from, to, card, position < 0 ? to.count : position);
        }
        public static async Task moveTo(this Pile from, CardEngine game, IEnumerable<Card> cards, Pile to)
        {
            foreach (var card in cards.ToArray())
                await moveTo(from, game, card, to);
        }
        /// <summary>
        /// A card that leaves play loses its buffs and its own values, and comes back as its define says.
        /// </summary>
        public static async Task tryResetCardPropsAfterMove(CardEngine game, bool resetProps, Card card, Pile from, Pile to)
        {
            if (!resetProps || from == null || !inPlayPiles.Contains(from.name) || inPlayPiles.Contains(to.name))
                return;
            foreach (var buff in card.getBuffs())
                await card.removeBuff(game, buff);
            card.clearProps();
        }
    }
}
