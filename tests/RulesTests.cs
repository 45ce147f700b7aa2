/*
 * Checks the game rules through the engine's own calls, with no table. Each test builds a game
 * from the small card set in TestCards, mostly through startGame, which answers every mulligan
 * request with no cards. It then drives turns, plays and attacks, and asserts on hands, decks,
 * gems, life and graves. Refused actions are checked by the false result of use, attack or
 * turnEnd. Every action is awaited before the state is read.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;
using static Tests.TestCards;

namespace Tests
{
    public class RulesTests
    {
        [Fact]
        public async Task gameStartsWithHandsGemsAndCoin()
        {
            // Shuffle is off, so the first cards of each deck are the ones dealt. The assertions
            // expect startGem 2 to become 3 on the first player's first turn, while the second
            // player stays at 2.
            var option = new HearthstoneOption { shuffle = false, startGem = 2 };
            var game = THHGame.createGame(option, new[] { Master, Skill, Coin, Servant, Taunt }, new ConsoleLogger());
            var first = await game.createPlayer(1, "先手", Master, deck(Servant, 10));
            var second = await game.createPlayer(2, "后手", Master, deck(Taunt, 10));
            var run = game.start();
            // Start stops at the mulligan with one request per player, so run is awaited only
            // after both requests are answered.
            var requests = game.answers.getRequests();
            Assert.Equal(2, requests.Length);
            // The replaced card must leave the hand and go back into the deck, while the first
            // player's hand still ends at four.
            var replaced = first.getInit()[0];
            game.answers.answer(requests.First(r => r.playerId == 1), new[] { replaced });
            game.answers.answer(requests.First(r => r.playerId == 2), new Card[0]);
            await run;

            Assert.Equal(first, THHGame.getCurrentPlayer(game));
            Assert.Equal(4, first.getHand().count);
            Assert.DoesNotContain(replaced, first.getHand());
            Assert.Contains(replaced, first.getDeck());
            Assert.Equal(5, second.getHand().count);
            // The second player's last hand card is the coin: DefineReference(1, 148) is POOL
            // together with the id that TestCards gives Coin.
            Assert.Equal(new DefineReference(1, 148), second.getHand().Last().getDefineRef());
            Assert.Equal(3, first.getMaxGem());
            Assert.Equal(3, first.getGem());
            Assert.Equal(2, second.getMaxGem());
        }

        [Fact]
        public async Task aSeedDealsTheSameStartHandAgain()
        {
            // Each call builds a fresh game for its seed. Start is left unawaited because no
            // mulligan answer is ever given, and the starting hand is read from getInit while that
            // request is still open.
            static async Task<int[]> startHand(int seed)
            {
                var game = THHGame.createGame(new HearthstoneOption { randomSeed = seed }, new[] { Master, Skill, Servant });
                var player = await game.createPlayer(1, "先手", Master, deck(Servant, 20));
                _ = game.start();
                return player.getInit().Select(c => c.id).ToArray();
            }
            // Card ids are compared rather than cards, since each call creates a separate game
            // with its own cards.
            Assert.Equal(await startHand(1), await startHand(1));
            Assert.NotEqual(await startHand(1), await startHand(2));
        }

        [Fact]
        public async Task turnEndPassesTurnAndEmptyDeckBringsFatigue()
        {
            // startGem is 0, with decks of four and five cards. The assertions show the second
            // player's five cards are gone by the start of its first turn, so its next turn draws
            // from an empty deck.
            var game = await startGame(0, deck(Servant, 4), deck(Servant, 5));
            var (first, second) = (game.players[0], game.players[1]);
            // turnEnd returns false for a player whose turn it is not.
            Assert.False(await game.turnEnd(second));
            Assert.True(await game.turnEnd(first));
            Assert.Equal(second, THHGame.getCurrentPlayer(game));
            Assert.Equal(1, second.getTurnCount());
            Assert.Empty(second.getDeck());
            // Life is still the Master's 30 at this point, because an empty deck alone deals no
            // damage.
            Assert.Equal(30, second.getMaster().getCurrentLife(game));

            await game.turnEnd(second);
            await game.turnEnd(first);
            Assert.Equal(2, second.getTurnCount());
            // The first draw from the empty deck sets fatigue to 1 and costs 1 life, so 30 becomes
            // 29.
            Assert.Equal(1, second.getFatigue());
            Assert.Equal(29, second.getMaster().getCurrentLife(game));
        }

        [Fact]
        public async Task usingCardsPaysGemAndRefusesWhatCantBeDone()
        {
            // The hand holds both Fireballs and Servants because shuffle is off, and the First
            // calls would throw otherwise.
            var game = await startGame(1, deck(Fireball, 2).Concat(deck(Servant, 3)).ToArray(), deck(Servant, 5));
            var (first, second) = (game.players[0], game.players[1]);
            var servant = first.getHand().First(c => c.define == Servant);
            var fireball = first.getHand().First(c => c.define == Fireball);

            Assert.False(await game.use(first, fireball, 0), "a spell that asks for a target needs one");
            Assert.True(await game.use(first, servant, 0));
            Assert.Equal(servant, first.getField()[0]);
            // Servant costs 1, so the two gems drop to one, which is below Fireball's cost of 2.
            Assert.Equal(1, first.getGem());
            Assert.False(await game.use(first, fireball, 0, second.getMaster()), "two gems are needed");

            await game.turnEnd(first);
            await game.turnEnd(second);
            // On the next turn three gems cover Fireball: life goes from 30 to 30 - 6 = 24, and
            // gems from 3 to 3 - 2 = 1.
            Assert.True(await game.use(first, fireball, 0, second.getMaster()));
            Assert.Equal(24, second.getMaster().getCurrentLife(game));
            Assert.Contains(fireball, first.getGrave());
            Assert.Equal(1, first.getGem());
        }

        [Fact]
        public async Task attackDealsDamageBothWaysAndRemovesTheDead()
        {
            // startGem 5 leaves gems to spare, so only the attack rules limit these moves.
            var game = await startGame(5, deck(Servant, 5), deck(Taunt, 5));
            var (first, second) = (game.players[0], game.players[1]);
            var attacker = first.getHand()[0];
            Assert.True(await game.use(first, attacker, 0));
            Assert.False(await game.attack(first, attacker, second.getMaster()), "a servant waits a turn");
            await game.turnEnd(first);
            var taunt = second.getHand()[0];
            Assert.True(await game.use(second, taunt, 0));
            await second.getMaster().setProp(game, CARD.ARMOR, 1);
            await game.turnEnd(second);

            Assert.False(await game.attack(first, attacker, second.getMaster()), "the taunt servant must be attacked first");
            Assert.True(await game.attack(first, attacker, taunt));
            // Servant has 2 attack and 3 life, and Taunt has 2 and 5. The trade leaves Taunt at 5
            // - 2 = 3 and the attacker at 3 - 2 = 1.
            Assert.Equal(3, taunt.getCurrentLife(game));
            Assert.Equal(1, attacker.getCurrentLife(game));
            Assert.False(await game.attack(first, attacker, taunt), "one attack a turn");
            await game.turnEnd(first);
            // Taunt strikes back on its owner's turn, going to 3 - 2 = 1. The attacker loses its
            // last point and moves from the field to the grave.
            Assert.True(await game.attack(second, taunt, attacker));
            Assert.Equal(1, taunt.getCurrentLife(game));
            Assert.Contains(attacker, first.getGrave());
            Assert.Empty(first.getField());
        }

        [Fact]
        public async Task gameEndsWhenMasterLifeFallsToZero()
        {
            var game = await startGame(10, deck(Fireball, 10), deck(Servant, 10));
            var (first, second) = (game.players[0], game.players[1]);
            // Setting life to 6 makes one Fireball, at damage 6, exactly lethal; startGem 10
            // covers its cost.
            await second.getMaster().setCurrentLife(game, 6);
            Assert.True(await game.use(first, first.getHand()[0], 0, second.getMaster()));
            Assert.False(game.isRunning);
            // Single requires exactly one recorded game end event, and its winners variable must
            // hold only the first player.
            var end = game.triggers.getRecordedEventsOfDefine<GameEndEventDefine>().Single();
            Assert.Equal(new[] { first }, end.getVar<Player[]>(GameEndEventDefine.VAR_WINNERS));
        }
    }
}
