/*
 * Defines the lifesteal event, which heals the hero of the card's owner. doEvent stores the
 * lifesteal card and an amount in an EventArg and passes it to the trigger system. execute heals
 * the master of that card's owner through THHCard.heal, naming the card as the heal source. It
 * then copies the healed amount reported by the nested heal into its own VAR_HEALED_VALUE, so the
 * description can show the real amount.
 */
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using UnityEngine;
using MukioI18n;

namespace TouhouHeartstone
{
    /// <summary>
    /// Lists HealEventDefine as a child, the event execute raises through THHCard.heal.
    /// </summary>
    [EventChildren(typeof(HealEventDefine))]
    public class LifestealEventDefine : EventDefine , ICardEventDefine
    {
        [TranslateMsg("吸血事件描述，{0}是吸血卡牌，{1}是治疗值")]
        public const string TEMPLATE = "{0} 触发吸血，为英雄恢复 {1} 点生命值";
        /// <summary>
        /// This key string differs from HealEventDefine's source key, so the two events store their
        /// source card under different names.
        /// </summary>
        public const string VAR_HEAL_SOURCE = "吸血卡牌";
        /// <summary>
        /// The same key strings as HealEventDefine's VAR_VALUE and VAR_HEALED_VALUE.
        /// </summary>
        public const string VAR_HEAL_VALUE = "值";
        public const string VAR_HEALED_VALUE = "实际治疗值";

        public LifestealEventDefine()
        {
            beforeVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_HEAL_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_HEAL_VALUE,
                    type = typeof(int)
                }
            };
            // Adds VAR_HEALED_VALUE, which only execute fills in.
            afterVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_HEAL_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_HEAL_VALUE,
                    type = typeof(int)
                },
                new EventVariableInfo()
                {
                    name = VAR_HEALED_VALUE,
                    type = typeof(int)
                }
            };
        }
        
        public override async Task execute(IEventArg arg)
        {
            CardEngine game = arg.game;
            Card source = arg.getVar<Card>(VAR_HEAL_SOURCE);
            int value = arg.getVar<int>(VAR_HEAL_VALUE);
            // The heal target is found from the source card: the card's owner, then that player's
            // master.
            var heal = await THHCard.heal(THHPlayer.getMaster(THHCard.getOwner(source)), game, source, value);
            // Takes the clamped amount from the nested heal's EventArg. If heal returns null, 0 is
            // stored.
            arg.setVar(VAR_HEALED_VALUE, heal?.getVar<int>(HealEventDefine.VAR_HEALED_VALUE) ?? 0);
        }
        
        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }
        
        
        
        public static Task<EventArg> doEvent(CardEngine game,Card source, int value)
        {
            LifestealEventDefine eventDefine = game.getEventDefine<LifestealEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_HEAL_SOURCE, source);
            arg.setVar(VAR_HEAL_VALUE, value);
            return game.triggers.doEvent(arg);
        }

        #region 文案

        ICard ICardEventDefine.getCard(IEventArg eventArg)
        {
            // Reports the lifesteal card, not the hero that was healed.
            return eventArg.getVar<Card>(VAR_HEAL_SOURCE);
        }

        private string localizeTemplateString()
        {
            return TEMPLATE;
        }
        
        private object[] localizeStringArgs(EventArg eventArg)
        {
            Card card = eventArg.getVar<Card>(VAR_HEAL_SOURCE);
            // Shows the healed value copied from the nested heal, so a hero already at full life
            // shows 0.
            int value = eventArg.getVar<int>(VAR_HEALED_VALUE);
            return new object[]{card.getFormatString(), value};
        }
        
        #endregion
    }
}
