/*
 * Defines the two turn-boundary events, each keyed by a single player variable and started through
 * its own static doEvent. Turn end checks the player's master and field characters, releasing any
 * frozen character that is not permanently frozen and could still attack. It then raises the
 * charge level of each affordable chargeable hand card and cancels the player's pending answer
 * requests. Turn start raises the maximum gem by one, refills gems to that maximum, draws one card
 * and marks the skill as unused.
 */
using System.Collections.Generic;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using MessagePack;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;

namespace TouhouHeartstone
{
    public class TurnEndEventDefine : EventDefine
    {
        public const string VAR_PLAYER = "玩家";
        public TurnEndEventDefine() : base()
        {
            beforeVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
            };
            afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar(VAR_PLAYER, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var player = arg.getVar<Player>(VAR_PLAYER);
            game.logger.logTrace("Debug", toString(arg as EventArg));
            // The master comes first, then the field cards, so the freeze check covers the hero as
            // well as the minions.
            List<Card> cards = new List<Card>()
            {
                player.getMaster()
            };
            cards.AddRange(player.getField());
            foreach (var i in cards)
            {
                if (i.isFreeze(game) && !THHCard.hasKeyword(i, game, KEYWORD.PERMANENT_FROZEN))
                {
                    // Example: with a maximum of 1 attack and 0 attacks used, 1 - 0 >= 1 holds.
                    // Unfreezing also needs the character to be ready or charged, or to be the
                    // master.
                    bool hasAttackTimesLeft = i.getMaxAttackTimes(game) - i.getAttackTimes(game) >= 1;
                    bool canAttack = i.isReady(game) || i.isCharge(game) || i.isMaster();
                    if (hasAttackTimesLeft && canAttack)
                    {
                        game.logger.logTrace($"被禁锢的角色{i}解除禁锢");
                        await i.loseShackle(game);
                    }
                }
            }

            foreach (var j in player.getHand())
            {
                // Example: with a maximum gem of 5, a chargeable card costing 4 gains one charge
                // level, while a card costing 6 does not. The check uses the maximum gem, not the
                // current gem.
                if (j.canBeCharged(game) && player.getMaxGem() >= j.getCost(game))
                {
                    await j.setChargeLevel(game, j.getChargedLevel(game) + 1);
                }
            }
            // Any input requests still waiting on this player are cancelled, so none of them stay
            // open after the turn ends.
            game.answers.cancel(game.answers.getRequests(player.id));
        }

        public override string toString(EventArg arg)
        {
            var player = arg.getVar<Player>(VAR_PLAYER);
            return $"{player}的回合结束";
        }

        public static Task<EventArg> doEvent(CardEngine game, Player player)
        {
            var define = game.getEventDefine<TurnEndEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_PLAYER, player);
            return game.triggers.doEvent(arg);
        }
    }

    public class TurnStartEventDefine : EventDefine
    {
        public const string VAR_PLAYER = "玩家";
        public TurnStartEventDefine() : base()
        {
            beforeVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
            };
            afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar(VAR_PLAYER, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var player = arg.getVar<Player>(VAR_PLAYER);
            game.logger.logTrace(toString(arg as EventArg));

            // The order matters. setGem reads getMaxGem after the increase, so a maximum of 3
            // becomes 4 and the current gem is set to 4.
            await player.setMaxGem(game, player.getMaxGem() + 1);
            await player.setGem(game, player.getMaxGem());

            await player.draw(game);

            // Clearing the used flag allows the skill to be used again this turn.
            await player.getSkill().setUsed(game, false);
        }

        public override string toString(EventArg arg)
        {
            var player = arg.getVar<Player>(VAR_PLAYER);
            return $"{player}的回合开始";
        }

        public static Task<EventArg> doEvent(CardEngine game, Player player)
        {
            var define = game.getEventDefine<TurnStartEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_PLAYER, player);
            return game.triggers.doEvent(arg);
        }
    }
}
