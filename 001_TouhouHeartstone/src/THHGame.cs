using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// A game of the rules: it is made from a HearthstoneOption, started, and played by its players' input.
    /// </summary>
    public static class THHGame
    {
        public const string REQUEST_INIT_REPLACE = "InitReplace";
        public const string REQUEST_SELECT = "Select";

        #region Create
        public static CardEngine createGame(HearthstoneOption option, IEnumerable<CardDefine> defines, ILogger logger = null, params Rule[] rules)
        {
            var game = new CardEngine(option, logger, rules);
            game.addCardDefines(defines);
            return game;
        }
        /// <summary>
        /// Adds a player with its master, the master's skill and its deck.
        /// </summary>
        public static async Task<Player> createPlayer(this CardEngine game, int id, string name, CardDefine master, IEnumerable<CardDefine> deck)
        {
            var player = game.addPlayer(new Player(id, name, THHPlayer.createPiles()));
            await player.getPile("Master").add(game, game.createCard(master));
            var skill = game.getDefine(master.cardPoolId, master.getProp<int>(DEFINE.CARD_PROP_SKILL_ID));
            if (skill != null)
                await player.getPile("Skill").add(game, game.createCard(skill));
            foreach (var define in deck)
                await player.getDeck().add(game, game.createCard(define));
            player.setPropRaw(PLAYER.START_DECK, deck.ToArray());
            return player;
        }
        #endregion

        #region Flow
        /// <summary>
        /// Starts the game: init, the start hands, the players' replacement of them, and the first turn.
        /// </summary>
        public static async Task start(this CardEngine game)
        {
            await game.init();
            await InitEventDefine.doEvent(game);
            var players = getSortedPlayers(game);
            for (int i = 0; i < players.Length; i++)
            {
                var player = players[i];
                await updateMasterItemAttack(game, player);
                if (getOption(game).shuffle)
                    player.getDeck().shuffle(game);
                var deck = player.getDeck();
                await deck.moveTo(game, deck.getCards(deck.count - (i == 0 ? 3 : 4), i == 0 ? 3 : 4).Reverse(), player.getInit());
            }
            await Task.WhenAll(players.Select(p => initReplace(game, p)));
            await StartEventDefine.doEvent(game);
            await turnStart(game, players[0]);
        }
        /// <summary>
        /// Asks the player which start cards to replace; those go back into the deck and as many are drawn again.
        /// </summary>
        static async Task initReplace(CardEngine game, Player player)
        {
            var init = player.getInit();
            var answer = await game.answers.ask(new Request { playerId = player.id, type = REQUEST_INIT_REPLACE, options = init.getCards(), count = init.count });
            var replaced = (answer as IEnumerable<Card>)?.Where(init.Contains).ToArray() ?? new Card[0];
            var deck = player.getDeck();
            foreach (var card in replaced)
            {
                await deck.moveTo(game, deck[deck.count - 1], init, init.indexOf(card));
                await init.moveTo(game, card, deck, game.randomInt(0, deck.count));
            }
        }
        static async Task turnStart(CardEngine game, Player player)
        {
            game.setProp(GAME.CURRENTPLAYER, player);
            game.setProp(GAME.TURNCOUNT, game.getProp<int>(GAME.TURNCOUNT) + 1);
            player.setPropRaw(PLAYER.TURNCOUNT, player.getTurnCount() + 1);
            foreach (var card in player.getField().Append(player.getMaster()))
            {
                await card.setProp(game, CARD.ISREADY, true);
                await card.setProp(game, CARD.ATTACK_TIMES, 0);
            }
            await TurnStartEventDefine.doEvent(game, player);
            await updateGameState(game);
        }
        /// <summary>
        /// Ends the player's turn and starts the next player's.
        /// </summary>
        public static async Task<bool> turnEnd(this CardEngine game, Player player)
        {
            if (!game.isRunning || getCurrentPlayer(game) != player)
                return false;
            await TurnEndEventDefine.doEvent(game, player);
            await updateGameState(game);
            if (game.isRunning)
                await turnStart(game, getOpponent(game, player));
            return true;
        }
        /// <summary>
        /// The player uses a card of its hand, or its skill, paying its cost. A card that can't be paid for,
        /// has no room or lacks the targets its effect asks for is refused.
        /// </summary>
        public static async Task<bool> use(this CardEngine game, Player player, Card card, int position, params Card[] targets)
        {
            if (!game.isRunning || getCurrentPlayer(game) != player)
                return false;
            if (card.pile != player.getHand() && !(card.isSkill() && card == player.getSkill() && !card.isUsed(game)))
                return false;
            int cost = card.getCost(game);
            if (cost > player.getGem() || card.hasKeyword(game, KEYWORD.UNPLAYABLE))
                return false;
            if (card.isServant() && player.getField().isFull)
                return false;
            foreach (var effect in EffectHelper.getActiveEffects(card.define.getEffects()))
            {
                int count = effect.getTargetCheckerCount();
                if (count == 0 || (card.isServant() && targets.Length == 0 && !effect.hasFullTargets(game, card, null)))
                    continue;
                if (targets.Length < count || !card.isValidTargetSet(game, null, effect, targets))
                    return false;
            }
            await player.setGem(game, player.getGem() - cost);
            await UseEventDefine.doEvent(game, player, card, position, targets, cost);
            await updateGameState(game);
            return true;
        }
        /// <summary>
        /// A character of the player attacks a character of the opponent. A taunt servant must be attacked first,
        /// a stealthy one can't be, and a servant that only rushes can't attack the master.
        /// </summary>
        public static async Task<bool> attack(this CardEngine game, Player player, Card card, Card target)
        {
            if (!game.isRunning || getCurrentPlayer(game) != player || card.owner != player || !card.canAttackTest(game))
                return false;
            var opponent = getOpponent(game, player);
            if (target.owner != opponent || (target != opponent.getMaster() && target.pile != opponent.getField()))
                return false;
            if (target.isStealth(game))
                return false;
            var taunts = opponent.getField().Where(c => c.hasKeyword(game, KEYWORD.TAUNT) && !c.isStealth(game)).ToArray();
            if (taunts.Length > 0 && !taunts.Contains(target))
                return false;
            if (target.isMaster() && card.isServant() && !card.isReady(game) && !card.isCharge(game))
                return false;
            var arg = await AttackEventDefine.doEvent(game, card, target);
            if (!arg.isCanceled)
                await card.setProp(game, CARD.ATTACK_TIMES, card.getAttackTimes(game) + 1);
            await updateGameState(game);
            return !arg.isCanceled;
        }
        /// <summary>
        /// Settles deaths, and ends the game when a master has died: the players whose masters live win.
        /// </summary>
        public static async Task updateGameState(CardEngine game)
        {
            if (!game.isRunning)
                return;
            await UpdateDeathEventDefine.doEvent(game);
            var players = getSortedPlayers(game);
            var losers = players.Where(p => p.getMaster().isDead(game)).ToArray();
            if (losers.Length > 0)
                await gameEnd(game, players.Except(losers).ToArray());
        }
        public static async Task<EventArg> gameEnd(CardEngine game, Player[] winners)
        {
            if (!game.isRunning)
                return null;
            var arg = await GameEndEventDefine.doEvent(game, winners);
            await game.close();
            return arg;
        }
        #endregion

        #region Players
        public static HearthstoneOption getOption(this CardEngine game) => game.option as HearthstoneOption ?? HearthstoneOption.Default;
        /// <summary>
        /// The players in turn order: as the option sorts them, else as they were added.
        /// </summary>
        public static Player[] getSortedPlayers(this CardEngine game)
        {
            var sorted = getOption(game).sortedPlayers;
            if (sorted == null || sorted.Length == 0)
                return game.players;
            return sorted.Select(game.getPlayer).Where(p => p != null).ToArray();
        }
        public static Player getCurrentPlayer(CardEngine game) => game.getProp<Player>(GAME.CURRENTPLAYER);
        public static int getTurnCount(this CardEngine game) => game.getProp<int>(GAME.TURNCOUNT);
        public static Player getOpponent(this CardEngine game, Player player) => getSortedPlayers(game).FirstOrDefault(p => p != player);
        #endregion

        #region Cards
        /// <summary>
        /// The master carries a buff whose attack follows the item it holds.
        /// </summary>
        public static async Task updateMasterItemAttack(CardEngine game, Player player)
        {
            var master = player.getMaster();
            var buff = master.getBuffs(b => b.define is MasterItemAttackBuffDefine).FirstOrDefault();
            if (buff == null)
            {
                buff = new Buff(game.getBuffDefine(MasterItemAttackBuffDefine.buffDefineRef));
                await master.addBuff(game, buff);
            }
            int attack = player.getItem()?.getAttack(game) ?? 0;
            if (buff.getProp<int>(MasterItemAttackBuffDefine.buffPropName) != attack)
                await buff.setProp(game, MasterItemAttackBuffDefine.buffPropName, attack);
        }
        public static Task<EventArg> Reveal(CardEngine game, Card card)
        {
            if (card == null)
                return Task.FromResult<EventArg>(null);
            return RevealEventDefine.doEvent(game, card.owner, card, true);
        }
        /// <summary>
        /// Asks the player to choose one of the options; the answer is the option chosen, or nothing when the request is cancelled.
        /// </summary>
        public static async Task<T> askSelect<T>(CardEngine game, Player player, IEnumerable<T> options, int count, string title = null)
        {
            var answer = await game.answers.ask(new Request { playerId = player.id, type = REQUEST_SELECT, options = options.Cast<object>().ToArray(), count = count, title = title });
            return answer is T chosen && options.Contains(chosen) ? chosen : default;
        }
        #endregion
    }
}
