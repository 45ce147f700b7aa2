/*
 * Handles a card's death. doEvent records the card, its owner and its index in its current pile,
 * then passes the arg to the trigger system. execute first collects the card's death rattles into
 * two parallel arrays stored on the arg, then moves the card to its owner's grave if it is on the
 * Field or Item pile. Cards in any other pile, or with no pile, are not moved. The describe
 * methods use a single one-slot template that names the card.
 */
using System.Threading.Tasks;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// Event definition for death. The attribute names MoveCardEventDefine as its child event type.
    /// </summary>
    [EventChildren(typeof(MoveCardEventDefine))] 
    public class DeathEventDefine: EventDefine, IDescribableEventDefine, ICardEventDefine
    {
        [TranslateMsg("{0}是卡牌列表")]
        private const string TEMPLATE= "{0} 死亡";

        public const string VAR_CARD = "卡牌";
        public const string VAR_PLAYER = "玩家";
        public const string VAR_POSITION = "位置";
        
        /// <summary>
        /// execute writes these two keys, not doEvent, and neither key appears in the variable info
        /// lists.
        /// </summary>
        public const string VAR_DEATHRATTLE_BUFFS = "遗言增益列表";
        public const string VAR_DEATHRATTLE_EFFECTS= "遗言效果列表";

        public DeathEventDefine()
        {
            beforeVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
                new EventVariableInfo()
                {
                    name = VAR_POSITION,
                    type = typeof(int)
                },
            };

            afterVariableInfos = new[]
            {
                new EventVariableInfo()
                {
                    name = VAR_CARD,
                    type = typeof(Card)
                },
                new EventVariableInfo()
                {
                    name = VAR_PLAYER,
                    type = typeof(Player)
                },
                new EventVariableInfo()
                {
                    name = VAR_POSITION,
                    type = typeof(int)
                }
            };
        }

        /// <summary>
        /// Besides the declared variables, this also records the two death-rattle lists that
        /// execute adds.
        /// </summary>
        [System.Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_PLAYER, arg);
            record.setVar(VAR_POSITION, arg);
            record.setVar(VAR_DEATHRATTLE_BUFFS, arg);
            record.setVar(VAR_DEATHRATTLE_EFFECTS, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            
            
            var card = arg.getVar<Card>(VAR_CARD);

            // Each entry pairs an effect (Item1) with a buff (Item2). They are split into two
            // arrays of the same length, so index i in both arrays refers to the same death
            // rattle.
            var deathRattles = THHCard.getDeathRattles(card, game); // 遗言
            var buffList = new Buff[deathRattles.Length];
            var effectList = new Effect[deathRattles.Length];

            for (int i = 0; i < deathRattles.Length; i++)
            {
                buffList[i] = deathRattles[i].Item2;
                effectList[i] = deathRattles[i].Item1;
            }
            
            // The lists are read and stored on the arg before the card is moved to the grave.
            arg.setVar(VAR_DEATHRATTLE_BUFFS, buffList);
            arg.setVar(VAR_DEATHRATTLE_EFFECTS, effectList);

            
            var currentPile = card.pile;
            // The null-conditional lets a null pile fall through both branches. Field deaths are
            // logged as killed and Item deaths as destroyed, but both go to the owner's grave.
            if (currentPile?.name == "Field")
            {
                await THHPile.moveTo(currentPile, game, card, THHPlayer.getGrave(THHCard.getOwner(card)));
                game.logger.logTrace($"{card}阵亡");
            }
            else if (currentPile?.name == "Item")
            {
                await THHPile.moveTo(currentPile, game, card, THHPlayer.getGrave(THHCard.getOwner(card)));
                game.logger.logTrace($"{card}摧毁");
            }
        }

        public override string toString(EventArg arg)
        {
            return string.Format(localizeTemplateString(), localizeStringArgs(arg));
        }

        public static Task<EventArg> doEvent(CardEngine game, Card card)
        {
            var define = game.getEventDefine<DeathEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_PLAYER, THHCard.getOwner(card));
            // The position is the card's index in its pile when the event is created, before
            // execute moves it. card.pile must not be null here.
            arg.setVar(VAR_POSITION, card.pile.indexOf(card));

            return game.triggers.doEvent(arg);
        }

        ICard ICardEventDefine.getCard(IEventArg arg)
        {
            return arg.getVar<Card>(VAR_CARD);
        }

        DescribableCard IDescribableEventDefine.getCard(IGame game, EventArg eventArg, IPlayer viewer)
        {
            return eventArg.getVar<Card>(VAR_CARD);
        }

        DescribableCard[] IDescribableEventDefine.getTargets(IGame game, EventArg eventArg, IPlayer viewer)
        {
            // A death event has no target cards.
            return null;
        }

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

        Player IDescribableEventDefine.getPlayer(IGame game, EventArg eventArg) => THHCard.getOwner(eventArg.getVar<Card>(VAR_CARD));

        string IDescribableEventDefine.localizeLogItemNameTemplate(IGame game, EventArg eventArg) => Translations.EVENT_LOG_ITEM_NAME_DEATH;

        /// <summary>
        /// The death log item takes no arguments.
        /// </summary>
        object[] IDescribableEventDefine.localizeLogItemNameArgs(IGame game, EventArg eventArg) => null;


        private string localizeTemplateString()
        {
            return TEMPLATE;
        }

        private object[] localizeStringArgs(EventArg eventArg)
        {
            var card = eventArg.getVar<Card>(VAR_CARD);
            // One-element array that fills TEMPLATE's single slot.
            return new object[] { card.getFormatString() };
        }
    }
}
