/*
 * Plays a card from a player's hand through the event system and describes the play for logs and
 * UI. doEvent packs the player, card, board position, target cards and cost into an EventArg and
 * passes it to the trigger system. execute branches on the kind of card. Servants enter the field,
 * skills are marked used and stay in hand, and items are equipped. Spells move to the warp pile,
 * then traps and missions go through tryEnterHead while other spells resolve and move to the
 * grave. All branches except trap and mission spells fire the card's active effect. The describing
 * members hide a trap's identity from every viewer except its owner.
 */
using MukioI18n;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using IPlayer = TouhouCardEngine.Interfaces.IPlayer;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class UseEventDefine : EventDefine , IDescribableEventDefine
    {
        [TranslateMsg("{0}是玩家，{1}是卡。")]
        private const string TEMPLATE_NO_TARGET = "{0} 使用 {1}";
        [TranslateMsg("{0}是玩家，使用的是陷阱")]
        private const string TEMPLATE_SECRET_OTHER = "{0} 使用了一张陷阱牌";

        [TranslateMsg("{0}是玩家，{1}是卡，{2}是目标")]
        private const string TEMPLATE_HAS_TARGET = "{0} 对 {2} 使用了 {1}";
        [TranslateMsg("游戏事件日志项名称")]
        private const string LOG_ITEM_NAME = "使用";

        /// <summary>
        /// This is the only variable with a shared constant name. The other keys are literals that
        /// must match exactly across doEvent, execute, Record and the describing members.
        /// </summary>
        public const string VAR_TARGETS = "目标卡牌";

        public UseEventDefine()
        {
            this.beforeVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo { name = "玩家" , type = typeof(Player) },
                new EventVariableInfo { name = "卡牌" , type = typeof(Card) },
                new EventVariableInfo { name = "位置" , type = typeof(int) },
                new EventVariableInfo { name = "花费" , type = typeof(int) },
                new EventVariableInfo { name = VAR_TARGETS , type = typeof(Card[]) }
            };
            this.afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo { name = "玩家" , type = typeof(Player) },
                new EventVariableInfo { name = "卡牌" , type = typeof(Card) },
                new EventVariableInfo { name = "位置" , type = typeof(int) },
                new EventVariableInfo { name = "花费" , type = typeof(int) },
                new EventVariableInfo { name = VAR_TARGETS , type = typeof(Card[]) }
            };
        }

        [System.Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar("玩家", arg);
            record.setCardState("卡牌", arg);
            record.setVar("位置", arg);
            record.setCardStates(VAR_TARGETS, arg);
            record.setVar("花费", arg);
        }

        public async override Task execute(TouhouCardEngine.Interfaces.IEventArg arg)
        {
            var game = arg.game;
            var player = arg.getVar<Player>("玩家");
            var card = arg.getVar<Card>("卡牌");
            var targets = arg.getVar<Card[]>(VAR_TARGETS);
            var position = arg.getVar<int>("位置");
            // targets must not be null here because its Length is read. An empty array leaves the
            // target suffix out of the trace, and two targets A and B add "，目标：A，B".
            var targetString = targets.Length == 0 ? null : "，目标：" + string.Join<Card>("，", targets);
            game.logger.logTrace($"{player}使用{card}{targetString}");
            // The kind checks run in order and only the first match acts. A card that matches none
            // of them produces only the trace line.
            if (THHCard.isServant(card))
            {
                //移入场上
                await THHPlayer.tryEnterField(player, game, THHPlayer.getHand(player), card, position);
                //触发使用效果
                await card.triggerActiveEffect(game, targets);
            }
            else if (THHCard.isSkill(card))
            {
                //设置使用过
                await THHCard.setUsed(card, game, true);
                //触发使用效果
                await card.triggerActiveEffect(game, targets);
                //不会离开玩家手牌库，技能仍然存在
            }
            else if (THHCard.isSpell(card))
            {
                //从玩家手牌中移动到玩家离场区
                await THHPile.moveTo(THHPlayer.getHand(player), game, card, THHPlayer.getWarp(player));
                // The check runs after the move to the warp pile. A trap or mission skips its
                // active effect here and continues from the warp pile through tryEnterHead.
                if (THHCard.isTrap(card, game) || card.hasKeyword(game, KEYWORD.MISSION))
                {
                    await THHPlayer.tryEnterHead(player, game, THHPlayer.getWarp(player), card);
                }
                else
                {
                    // The effect resolves while the spell sits in the warp pile and the spell
                    // moves to the grave only afterwards, so effects see it outside the hand but
                    // not yet in the grave.
                    await card.triggerActiveEffect(game, targets);
                    await THHPile.moveTo(THHPlayer.getWarp(player), game, card, THHPlayer.getGrave(player));
                }
            }
            else if (THHCard.isItem(card))
            {
                // The item is equipped from the hand before its active effect fires.
                await THHPlayer.equip(player, game, THHPlayer.getHand(player), card);
                await card.triggerActiveEffect(game, targets);
            }
        }

        public override string toString(EventArg arg) => string.Format(localizeTemplateString(arg), localizeStringArgs(arg));

        /// <summary>
        /// Only the servant branch of execute uses position. targets should be non-null, even if
        /// empty, because execute reads its Length.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Player player, Card card, int position, Card[] targets, int cost)
        {
            var eventDefine = game.getEventDefine<UseEventDefine>();
            var eventArg = new EventArg(game, eventDefine);

            eventArg.setVar("玩家", player);
            eventArg.setVar("卡牌", card);
            eventArg.setVar("位置", position);
            eventArg.setVar(VAR_TARGETS, targets);
            eventArg.setVar("花费", cost);

            return game.triggers.doEvent(eventArg);
        }

        #region IDescribableEventDefine接口实现
        // 服务于牌堆UI
        DescribableCard IDescribableEventDefine.getCard(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            var player = eventArg.getVar<Player>("玩家");
            var card= eventArg.getVar<Card>("卡牌");
            if (THHCard.isTrap(card, game))
            {
                // The owner sees their own trap; any other viewer sees the player's master card in
                // its place.
                return viewer == player ? card : THHPlayer.getMaster(player);
            }

            return card;
        }

        // 服务于牌堆UI
        DescribableCard[] IDescribableEventDefine.getTargets(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => eventArg.getVar<Card[]>(VAR_TARGETS).Select(t => (DescribableCard)t).ToArray();

        // 服务于计时器日志
        string IDescribableEventDefine.toString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => string.Format((this as IDescribableEventDefine).localizeTemplateString(game, eventArg, viewer), (this as IDescribableEventDefine).localizeStringArgs(game, eventArg, viewer));

        // 服务于消息和日志
        string IDescribableEventDefine.localizeTemplateString(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer)
        {
            Player player = eventArg.getVar<Player>("玩家");
            Card card = eventArg.getVar<Card>("卡牌");

            // A trap uses the no-target template for its owner and the hidden template for other
            // viewers, regardless of whether it has targets.
            if (THHCard.isTrap(card, game))
            {
                return player != viewer ? TEMPLATE_SECRET_OTHER : TEMPLATE_NO_TARGET;
            }
            else
            {
                return localizeTemplateString(eventArg);
            }
        }

        // 服务于消息和日志
        object[] IDescribableEventDefine.localizeStringArgs(Interfaces.IGame game, EventArg eventArg, Interfaces.IPlayer viewer) => localizeStringArgs(eventArg);

        // 服务于日志
        Player IDescribableEventDefine.getPlayer(Interfaces.IGame game, EventArg eventArg) => eventArg.getVar<Player>("玩家");

        // 服务于游戏事件日志
        string IDescribableEventDefine.localizeLogItemNameTemplate(Interfaces.IGame game, EventArg eventArg) => LOG_ITEM_NAME;

        // 服务于游戏事件日志
        object[] IDescribableEventDefine.localizeLogItemNameArgs(Interfaces.IGame game, EventArg eventArg) => null;
        #endregion
        private string localizeTemplateString(EventArg eventArg)
        {
            Card[] targets = eventArg.getVar<Card[]>(VAR_TARGETS);

            // A null or empty targets array selects the template without a target; one or more
            // targets select the template that includes {2}.
            if (targets == null || targets.Length < 1)
                return TEMPLATE_NO_TARGET;
            else
                return TEMPLATE_HAS_TARGET;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            Player player = eventArg.getVar<Player>("玩家");
            Card card = eventArg.getVar<Card>("卡牌");
            Card[] targets = eventArg.getVar<Card[]>(VAR_TARGETS);

            // The third argument joins the target texts with a comma. With zero targets it is
            // empty, and the no-target template does not use it. A null card gives a null second
            // argument.
            return new object[] { player.name, card?.getFormatString(), string.Join("，", targets?.Select(c => c?.getFormatString())) };
        }
    }
}
