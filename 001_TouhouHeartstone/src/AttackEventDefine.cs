/*
 * Defines the attack event. Given an attacking card and a target card, it checks that the attack
 * is allowed and has the two cards damage each other with their attack values. It then strips
 * non-permanent stealth from the attacker and damages the owner's item when the attacker is the
 * owner's master. doEvent packs both cards into an EventArg and hands it to the trigger system,
 * which runs execute. The remaining members read the same two variables back out to describe the
 * event in logs and UI.
 */
using MukioI18n;
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;

namespace TouhouHeartstone
{
    [EventChildren(typeof(DamageEventDefine))]
    public class AttackEventDefine : EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_TARGET_CARD = "目标卡牌";

        [TranslateMsg("{0} {1}是卡")]
        private const string TEMPLATE = "{0} 攻击 {1}";

        public AttackEventDefine()
        {
            // The before and after variable lists declare the same two Card variables, so triggers
            // on either side of the attack can read both the attacker and the target.
            beforeVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo() {name = VAR_CARD, type = typeof(Card), },
                new EventVariableInfo() {name = VAR_TARGET_CARD, type = typeof(Card), },
            };

            afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo() {name = VAR_CARD, type = typeof(Card), },
                new EventVariableInfo() {name = VAR_TARGET_CARD, type = typeof(Card), },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardState(VAR_CARD, arg);
            record.setCardState(VAR_TARGET_CARD, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var card = arg.getVar<Card>(VAR_CARD);
            var target = arg.getVar<Card>(VAR_TARGET_CARD);

            // A failed attack check or a self-target cancels the event instead of throwing:
            // isCanceled is set on the arg and no damage is dealt.
            if (!card.canAttackTest(game))
            {
                game.logger.logTrace($"{card}无法进行攻击");
                arg.isCanceled = true;
                return;
            }

            if (card == target)
            {
                game.logger.log(card + "尝试攻击自己");
                arg.isCanceled = true;
                return;
            }
            game.logger.logTrace($"{card}攻击{target}");

            // Both attack values are read before any damage is applied, so the counter-hit uses
            // the target's attack as it stood when the attack began, even if taking damage changes
            // it. The target is damaged first, then the attacker.
            var targetAttack = target.getAttack(game);
            var attack = card.getAttack(game);
            await target.damage(game, card, attack);
            await card.damage(game, target, targetAttack);

            // Attacking breaks ordinary stealth. A card with the PERMANENTSTEALTH keyword keeps
            // it.
            if (card.isStealth(game) && !card.hasKeyword(game, KEYWORD.PERMANENTSTEALTH))
            {
                await card.loseStealth(game);
            }

            // Only when the attacker is its owner's master does the owner's item, if there is one,
            // take 1 damage per attack.
            var player = card.getOwner();
            if (player is not null && player.getMaster() == card)
            {
                var item = player.getItem();
                if (item is not null)
                {
                    await item.damageItem(game, 1);
                }
            }
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        public static Task<EventArg> doEvent(CardEngine game, Card card, Card target)
        {
            // The arg is built around the define registered in the engine, with both cards set
            // under their variable names before it is passed on.
            var define = game.getEventDefine<AttackEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_TARGET_CARD, target);
            return game.triggers.doEvent(arg);
        }

        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg eventArg, IPlayer viewer)
        {
            // The target list always holds exactly one entry, the target card.
            return new DescribableCard[]
           {
                eventArg.getVar<Card>(VAR_TARGET_CARD)
           };
        }

        ICard ICardEventDefine.getCard(IEventArg eventArg) => eventArg.getVar<Card>(VAR_CARD);

        string IDescribableEventDefine.toString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return toString(eventArg);
        }

        string IDescribableEventDefine.localizeTemplateString(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return localizeTemplateString();
        }

        object[] IDescribableEventDefine.localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return localizeStringArgs(eventArg);
        }

        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg)
        {
            return eventArg.getVar<Card>(VAR_CARD).getOwner();
        }

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg)
        {
            return Translations.EVENT_LOG_ITEM_NAME_ATTACK;
        }

        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg)
        {
            // No arguments are supplied for the log item name template.
            return null;
        }

        private string localizeTemplateString()
        {
            return TEMPLATE;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            // The array order matches the template: the attacker fills {0} and the target fills
            // {1}.
            var card = eventArg.getVar<Card>(VAR_CARD);
            var target = eventArg.getVar<Card>(VAR_TARGET_CARD);
            var targetStr = target.getFormatString();
            return new object[]
            {
                card.getFormatString(),
                targetStr,
            };
        }
    }

}
