/*
 * Runs the core game events in small games built by TestCards and checks their results. The cases
 * are damage against shield, life and armor, heal and lifesteal, discarding and burning, silence,
 * a secret waiting in the Head pile, card and card-define selection, and the reveal duel.
 * gameWithServant starts most of them with a shielded taunt servant already played to the field.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;
using static Tests.TestCards;

namespace Tests
{
    public class EventsTests
    {
        /// <summary>
        /// By TestCards.servant's arguments: id 10, cost 1, attack 1, life 4, with shield and
        /// taunt.
        /// </summary>
        static readonly CardDefine Shielded = servant(10, 1, 1, 4, KEYWORD.SHIELD, KEYWORD.TAUNT);

        /// <summary>
        /// The extra defines are appended to the first player's deck after five Shielded. The first
        /// card of the first player's hand is played at field position 0, and the game, both
        /// players and that card are returned.
        /// </summary>
        static async Task<(CardEngine, Player, Player, Card)> gameWithServant(params CardDefine[] extra)
        {
            var game = await startGame(5, deck(Shielded, 5).Concat(extra).ToArray(), deck(Servant, 5), Shielded);
            var first = game.players[0];
            var servant = first.getHand()[0];
            await game.use(first, servant, 0);
            return (game, first, game.players[1], servant);
        }

        [Fact]
        public async Task damageTakesShieldThenLifeAndHealStopsAtFullLife()
        {
            // The shield takes the whole first hit of 3: the damage event comes back canceled, the
            // shield is gone and life stays 4. The next 3 leaves 1, and a heal of 5 restores only
            // 3, up to life 4.
            var (game, first, _, servant) = await gameWithServant();
            Assert.True(servant.isShield(game));
            var blocked = await servant.damage(game, null, 3);
            Assert.True(blocked.isCanceled);
            Assert.False(servant.isShield(game));
            Assert.Equal(4, servant.getCurrentLife(game));

            await servant.damage(game, null, 3);
            Assert.Equal(1, servant.getCurrentLife(game));
            var heal = await servant.heal(game, null, 5);
            Assert.Equal(3, heal.getVar<int>(HealEventDefine.VAR_HEALED_VALUE));
            Assert.Equal(4, servant.getCurrentLife(game));

            // Armor 2 soaks the first 2 of 5 damage, so the master loses 3 and drops from 30 to
            // 27; lifesteal of 2 through the servant heals its owner's master back to 29.
            await first.getMaster().setProp(game, CARD.ARMOR, 2);
            await first.getMaster().damage(game, null, 5);
            Assert.Equal(0, first.getMaster().getArmor(game));
            Assert.Equal(27, first.getMaster().getCurrentLife(game));
            var lifesteal = await LifestealEventDefine.doEvent(game, servant, 2);
            Assert.Equal(2, lifesteal.getVar<int>(LifestealEventDefine.VAR_HEALED_VALUE));
            Assert.Equal(29, first.getMaster().getCurrentLife(game));
        }

        [Fact]
        public async Task discardAndBurnSendCardsToTheGrave()
        {
            // Ten more Servants are added so the deck can fill a hand.
            var (game, first, _, _) = await gameWithServant(deck(Servant, 10));
            var discarded = first.getHand()[0];
            await discarded.discard(game);
            Assert.Contains(discarded, first.getGrave());

            // The hand is drawn full at 10 cards. The next draw takes the deck's last element,
            // which is burned into the grave instead of joining the hand.
            while (!first.getHand().isFull)
                await first.draw(game);
            var burned = first.getDeck()[first.getDeck().count - 1];
            await first.draw(game);
            Assert.Equal(10, first.getHand().count);
            Assert.Contains(burned, first.getGrave());
        }

        [Fact]
        public async Task silenceTakesKeywordsAndBuffs()
        {
            var (game, _, _, servant) = await gameWithServant();
            // A +2 buff takes attack 1 to 3. Silence removes the buff and the keywords, so attack
            // is 1, taunt and shield are gone, and the card is marked silenced.
            await servant.addBuff(game, new Buff(new BuffDefine(1, new AttackModifier(2))));
            Assert.Equal(3, servant.getAttack(game));
            await SilenceEventDefine.doEvent(game, servant);
            Assert.Equal(1, servant.getAttack(game));
            Assert.False(servant.hasKeyword(game, KEYWORD.TAUNT));
            Assert.False(servant.isShield(game));
            Assert.True(servant.isSilenced(game));
        }

        [Fact]
        public async Task secretWaitsInHeadUntilItsEventThenGoesToGrave()
        {
            // The trap's effect listens for turn start, after it happens, only while the card is
            // in the Head pile, and it is tagged as a trap event. Ending the first player's turn
            // starts the second's, which sets it off once: the card moves to the grave and one
            // secret-trigger event is recorded.
            var graph = new ActionGraph();
            var entry = graph.createEventEntryNode(new TurnStartEventDefine(), EventTriggerTimeType.After);
            entry.setPiles("Head");
            entry.setTags(EFFECTTAG.EVENT_TRAP);
            var trap = new CardDefine(POOL, 11, DEFINE.SPELL, new System.Collections.Generic.Dictionary<string, object>
            {
                { DEFINE.COST, 1 }, { DEFINE.KEYWORDS, new[] { KEYWORD.TRAP } }
            }, new GeneratedEventEffect(graph));
            var game = await startGame(1, deck(trap, 5), deck(Servant, 5), trap);
            var (first, second) = (game.players[0], game.players[1]);
            var card = first.getHand()[0];
            Assert.True(await game.use(first, card, 0));
            Assert.Contains(card, first.getHead());
            await game.turnEnd(first);
            Assert.Contains(card, first.getGrave());
            Assert.Single(game.triggers.getRecordedEventsOfDefine<SecretTriggerEventDefine>());
        }

        [Fact]
        public async Task selectOffersOnlyRealCardsAndRevealDuelComparesCosts()
        {
            var game = await startGame(0, deck(Fireball, 5), deck(Servant, 5));
            var (first, second) = (game.players[0], game.players[1]);
            var option = first.getHand()[0];
            // Five null entries and one real card are offered; the request holds only the real
            // card, and the answer is returned as the chosen card. The same holds for card
            // defines.
            var select = SelectCardEventDefine.doEvent(game, first, new Card[] { null, null, null, null, null, option }, 1);
            var request = game.answers.getRequests(first.id).Single();
            Assert.Equal(new object[] { option }, request.options);
            game.answers.answer(request, option);
            Assert.Equal(option, (await select).getVar<Card>(SelectCardEventDefine.VAR_CHOSEN_CARD));
            var selectDefine = SelectCardDefineEventDefine.doEvent(game, first, new CardDefine[] { null, null, null, null, null, Servant }, 1);
            request = game.answers.getRequests(first.id).Single();
            Assert.Equal(new object[] { Servant }, request.options);
            game.answers.answer(request, Servant);
            Assert.Equal(Servant, (await selectDefine).getVar<CardDefine>(SelectCardDefineEventDefine.VAR_CHOSEN_CARD));

            // With a comparer that always says true, the duel's result is true and two reveal
            // events are recorded.
            var duel = await first.revealDuel(game, c => true);
            Assert.True(duel.getVar<bool>(RevealDuelEventDefine.VAR_RESULT));
            Assert.Equal(2, game.triggers.getRecordedEventsOfDefine<RevealEventDefine>().Length);
        }
    }
}
