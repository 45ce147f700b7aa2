using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// The rules' view of a player: its piles, its gem and what it does with its cards.
    /// </summary>
    public static class THHPlayer
    {
        public const int MAX_HAND = 10;
        public const int MAX_FIELD = 7;
        public const int MAX_HEAD = 5;

        #region Piles
        /// <summary>
        /// The piles every player has, in the order of PileFlag.
        /// </summary>
        public static Pile[] createPiles()
        {
            return new[]
            {
                new Pile("Master", 1), new Pile("Init"), new Pile("Hand", MAX_HAND), new Pile("Skill", 1), new Pile("Deck"),
                new Pile("Field", MAX_FIELD), new Pile("Grave"), new Pile("Warp"), new Pile("Item", 1), new Pile("Head", MAX_HEAD)
            };
        }
        public static Card getMaster(this Player player) => player.getPile("Master")?[0];
        public static Card getSkill(this Player player) => player.getPile("Skill")?[0];
        public static Card getItem(this Player player) => player.getPile("Item")?[0];
        public static Pile getInit(this Player player) => player.getPile("Init");
        public static Pile getHand(this Player player) => player.getPile("Hand");
        public static Pile getDeck(this Player player) => player.getPile("Deck");
        public static Pile getField(this Player player) => player.getPile("Field");
        public static Pile getGrave(this Player player) => player.getPile("Grave");
        public static Pile getWarp(this Player player) => player.getPile("Warp");
        public static Pile getHead(this Player player) => player.getPile("Head");
        #endregion

        #region Properties
        public static int getGem(this Player player) => player.getProp<int>(PLAYER.GEM);
        public static Task<EventArg> setGem(this Player player, IGame game, int value) => SetGemEventDefine.doEvent(game as CardEngine, player, value);
        public static int getMaxGem(this Player player) => player.getProp<int>(PLAYER.MAXGEM);
        public static Task<EventArg> setMaxGem(this Player player, IGame game, int value) => SetMaxGemEventDefine.doEvent(game as CardEngine, player, value);
        public static int getFatigue(this Player player) => player.getProp<int>(PLAYER.FATIGUE);
        public static void setFatigue(this Player player, IGame game, int value) => player.setProp(game, PLAYER.FATIGUE, value);
        public static int getTurnCount(this Player player) => player.getProp<int>(PLAYER.TURNCOUNT);
        /// <summary>
        /// A spell's damage with the spell damage of the player's characters in play added.
        /// </summary>
        public static int getSpellDamage(this Player player, IGame game, int baseDamage, Card spellCard)
        {
            return baseDamage + player.getField().Append(player.getMaster()).Where(c => c != null).Sum(c => c.getProp<int>(game, DEFINE.SPELL_DAMAGE));
        }
        #endregion

        #region Actions
        /// <summary>
        /// Draws the top card of the deck; a full hand burns it, an empty deck brings fatigue.
        /// </summary>
        public static async Task<EventArg> draw(this Player player, CardEngine game)
        {
            var deck = player.getDeck();
            if (deck.count == 0)
                return await fatigue(player, game);
            await draw(player, game, deck[deck.count - 1], out var drawArg, out var burnArg);
            return drawArg ?? burnArg;
        }
        /// <summary>
        /// Draws the card; a full hand burns it. The event that happens is handed out at once.
        /// </summary>
        public static Task draw(this Player player, CardEngine game, Card card, out EventArg draw, out EventArg burn)
        {
            draw = burn = null;
            if (player.getHand().isFull)
                return game.triggers.doEvent(burn = BurnEventDefine.newEvent(game, player, card));
            return game.triggers.doEvent(draw = DrawEventDefine.newEvent(game, player, card));
        }
        /// <summary>
        /// Each draw from an empty deck hurts the master one more than the last.
        /// </summary>
        public static Task<EventArg> fatigue(this Player player, CardEngine game) => FatigueEventDefine.doEvent(game, player);
        /// <summary>
        /// A servant enters the field when there is room, with the shield and stealth its keywords give.
        /// </summary>
        public static async Task<EventArg> tryEnterField(this Player player, CardEngine game, Pile from, Card card, int position)
        {
            if (player.getField().isFull)
                return null;
            var arg = await EnterFieldEventDefine.doEvent(game, player, from, card, position);
            if (!arg.isCanceled)
                await THHCard.InitConsumableKeywords(card, card.getKeywords(game), game);
            return arg;
        }
        public static Task<EventArg> tryEnterHead(this Player player, CardEngine game, Pile from, Card card)
        {
            if (player.getHead().isFull)
                return from.moveTo(game, card, player.getGrave());
            return from.moveTo(game, card, player.getHead());
        }
        /// <summary>
        /// An item replaces the one the player holds, which is destroyed.
        /// </summary>
        public static async Task equip(this Player player, CardEngine game, Pile from, Card card)
        {
            var old = player.getItem();
            if (old != null)
                await DeathEventDefine.doEvent(game, old);
            await from.moveTo(game, card, player.getPile("Item"));
        }
        /// <summary>
        /// A duel between a card of the player's deck and one of the opponent's, each drawn from those the filter lets through.
        /// </summary>
        public static Task<EventArg> revealDuel(this Player player, CardEngine game, Func<Card, bool> filter)
        {
            var opponent = THHGame.getOpponent(game, player);
            return RevealDuelEventDefine.doEvent(game, player, player.getDeck().Where(filter).ToArray(), opponent.getDeck().Where(filter).ToArray());
        }
        #endregion
    }
}
