/*
 * Built-in game events that change cards and buffs. Each define lists its variables, and its
 * static doEvent packs the arguments into an EventArg under those names and hands it to the
 * engine's trigger manager; execute makes the state change, where there is one, by reading the
 * same names back. Property changes made through SetCardPropEvent and BuffPropertyChangeEvent are
 * compared as the rules read them, through buff modifiers, and raise CardPropChangeEvent only when
 * that value differs. Buff and define changes switch effects off before state is removed and call
 * updateEffects after state is added.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    /// <summary>
    /// Sets a card's own property; when its value through the modifiers changed, CardPropChangeEvent follows.
    /// </summary>
    public class SetCardPropEventDefine : EventDefine, ICardEventDefine
    {
        /// <summary>
        /// The constants are the keys under which doEvent stores each argument and execute and
        /// getCard read it back; they must match the names in the variable infos exactly.
        /// </summary>
        public const string VAR_CARD = "卡牌";
        public const string VAR_PROP_NAME = "属性名称";
        public const string VAR_VALUE = "值";
        public SetCardPropEventDefine()
        {
            // The before and after lists are one and the same array, so the event exposes the same
            // variables on both sides, and changing an element through one field changes it for
            // the other.
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_PROP_NAME, type = typeof(string) },
                new EventVariableInfo { name = VAR_VALUE, type = typeof(object) },
            };
        }
        public override async Task execute(IEventArg arg)
        {
            var card = arg.getVar<Card>(VAR_CARD);
            var name = arg.getVar<string>(VAR_PROP_NAME);
            var value = arg.getVar(VAR_VALUE);
            // Both reads go through the card's buff modifiers, so before and after are the values
            // the rules see, not the raw stored ones.
            var before = card.getProp(arg.game, name);
            card.setPropRaw(name, value);
            var after = card.getProp(arg.game, name);
            // Static Equals handles nulls and boxed values, so setting an own value of 3 over a
            // define value of 3 raises no change event; if a modifier's calc ignores the incoming
            // value, the new own value doesn't show and no event follows either.
            if (!Equals(before, after))
                await CardPropChangeEventDefine.doEvent(arg.game, card, name, before, after);
        }
        public override string toString(EventArg arg) => $"将{arg.getVar(VAR_CARD)}的{arg.getVar(VAR_PROP_NAME)}设为{arg.getVar(VAR_VALUE)}";
        /// <summary>
        /// Gets the engine's single instance of this define, which is created on first use, fills
        /// the three variables and returns the trigger manager's task; callers such as Card.addBuff
        /// inspect the resulting EventArg for isCanceled.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Card card, string propName, object value)
        {
            var arg = new EventArg(game, game.getEventDefine<SetCardPropEventDefine>());
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_PROP_NAME, propName);
            arg.setVar(VAR_VALUE, value);
            return game.triggers.doEvent(arg);
        }
        /// <summary>
        /// Lets code that handles any ICardEventDefine find the card the event is about.
        /// </summary>
        ICard ICardEventDefine.getCard(IEventArg arg) => arg.getVar<Card>(VAR_CARD);
    }

    /// <summary>
    /// Tells that a card's property, as the rules read it, went from one value to another.
    /// </summary>
    public class CardPropChangeEventDefine : EventDefine, ICardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_PROP_NAME = "属性名称";
        public const string VAR_BEFORE_VALUE = "之前的值";
        public const string VAR_VALUE = "值";
        public CardPropChangeEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_PROP_NAME, type = typeof(string) },
                new EventVariableInfo { name = VAR_BEFORE_VALUE, type = typeof(object) },
                new EventVariableInfo { name = VAR_VALUE, type = typeof(object) },
            };
        }
        /// <summary>
        /// Changes nothing: the change has already happened when this event is raised, and the
        /// event only carries the card, the property name and the values before and after.
        /// </summary>
        public override Task execute(IEventArg arg) => Task.CompletedTask;
        public static Task<EventArg> doEvent(CardEngine game, Card card, string propName, object before, object after)
        {
            var arg = new EventArg(game, game.getEventDefine<CardPropChangeEventDefine>());
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_PROP_NAME, propName);
            arg.setVar(VAR_BEFORE_VALUE, before);
            arg.setVar(VAR_VALUE, after);
            return game.triggers.doEvent(arg);
        }
        ICard ICardEventDefine.getCard(IEventArg arg) => arg.getVar<Card>(VAR_CARD);
    }

    /// <summary>
    /// Turns a card into another define; its effects are switched over.
    /// </summary>
    public class SetCardDefineEventDefine : EventDefine, ICardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_DEFINE = "定义";
        public SetCardDefineEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_DEFINE, type = typeof(CardDefine) },
            };
        }
        public override async Task execute(IEventArg arg)
        {
            var card = arg.getVar<Card>(VAR_CARD);
            // The old define's effects must be disabled while card.define still points at it,
            // because getEffectPairs after the swap lists only the new define's effects and the
            // old ones would stay marked enabled. Buff effects are disabled too, and updateEffects
            // brings them back if their pile ranges allow.
            await card.disableEffects(arg.game);
            card.define = arg.getVar<CardDefine>(VAR_DEFINE);
            await card.updateEffects(arg.game);
        }
        public static Task<EventArg> doEvent(CardEngine game, Card card, CardDefine define)
        {
            var arg = new EventArg(game, game.getEventDefine<SetCardDefineEventDefine>());
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_DEFINE, define);
            return game.triggers.doEvent(arg);
        }
        ICard ICardEventDefine.getCard(IEventArg arg) => arg.getVar<Card>(VAR_CARD);
    }

    /// <summary>
    /// Puts a buff on a card: its modifiers apply and its effects are switched on for the card's pile.
    /// </summary>
    public class AddBuffEventDefine : EventDefine, ICardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_BUFF = "增益";
        public AddBuffEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_BUFF, type = typeof(Buff) },
            };
        }
        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var card = arg.getVar<Card>(VAR_CARD);
            var buff = arg.getVar<Buff>(VAR_BUFF);
            // Modifiers see the card before the buff is on it (beforeAdd) and after (afterAdd); in
            // between, addBuffRaw sets buff.card and gives the buff an instance id if it has none.
            foreach (var modifier in buff.getModifiers())
                await modifier.beforeAdd(game, card, buff);
            card.addBuffRaw(buff);
            foreach (var modifier in buff.getModifiers())
                await modifier.afterAdd(game, card, buff);
            // Enables the effects that fit the card's current pile, the new buff's included; with
            // the card in no pile nothing is enabled, and any effect still enabled is disabled.
            await card.updateEffects(game);
        }
        public override string toString(EventArg arg) => $"为{arg.getVar(VAR_CARD)}添加增益{arg.getVar(VAR_BUFF)}";
        public static Task<EventArg> doEvent(CardEngine game, Card card, Buff buff)
        {
            var arg = new EventArg(game, game.getEventDefine<AddBuffEventDefine>());
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_BUFF, buff);
            return game.triggers.doEvent(arg);
        }
        ICard ICardEventDefine.getCard(IEventArg arg) => arg.getVar<Card>(VAR_CARD);
    }

    /// <summary>
    /// Takes a buff off a card: its effects are switched off and its modifiers undone.
    /// </summary>
    public class RemoveBuffEventDefine : EventDefine, ICardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_BUFF = "增益";
        public const string VAR_SUCCESS = "是否成功";
        public RemoveBuffEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_BUFF, type = typeof(Buff) },
            };
        }
        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var card = arg.getVar<Card>(VAR_CARD);
            var buff = arg.getVar<Buff>(VAR_BUFF);
            // Effects go off first, while the buff is still on the card, and only those marked
            // enabled for this buff, so disable never runs for an effect that was not on.
            foreach (var effect in buff.getEffects())
            {
                if (card.isEffectEnabled(buff, effect))
                    await effect.disable(game, card, buff);
            }
            foreach (var modifier in buff.getModifiers())
                await modifier.beforeRemove(game, card, buff);
            // VAR_SUCCESS is false when the buff was not in the card's list; afterRemove still
            // runs in that case.
            arg.setVar(VAR_SUCCESS, card.removeBuffRaw(buff));
            foreach (var modifier in buff.getModifiers())
                await modifier.afterRemove(game, card, buff);
        }
        public override string toString(EventArg arg) => $"移除{arg.getVar(VAR_CARD)}的增益{arg.getVar(VAR_BUFF)}";
        public static Task<EventArg> doEvent(CardEngine game, Card card, Buff buff)
        {
            var arg = new EventArg(game, game.getEventDefine<RemoveBuffEventDefine>());
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_BUFF, buff);
            return game.triggers.doEvent(arg);
        }
        ICard ICardEventDefine.getCard(IEventArg arg) => arg.getVar<Card>(VAR_CARD);
    }

    /// <summary>
    /// Sets a buff's property; the modifiers that read it (relatedPropName) are told of the change.
    /// </summary>
    public class BuffPropertyChangeEventDefine : EventDefine
    {
        public const string VAR_BUFF = "增益";
        public const string VAR_PROP_NAME = "属性名称";
        public const string VAR_VALUE = "值";
        public BuffPropertyChangeEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_BUFF, type = typeof(Buff) },
                new EventVariableInfo { name = VAR_PROP_NAME, type = typeof(string) },
                new EventVariableInfo { name = VAR_VALUE, type = typeof(object) },
            };
        }
        public override async Task execute(IEventArg arg)
        {
            var buff = arg.getVar<Buff>(VAR_BUFF);
            var name = arg.getVar<string>(VAR_PROP_NAME);
            var before = buff.getProp(name);
            var card = buff.card;
            // Card values are captured before the buff's property changes, one for each modifier
            // whose relatedPropName is the changed name, in getModifiers order; with no card every
            // entry is null.
            var cardValues = buff.getModifiers().Where(m => m.relatedPropName == name).Select(m => card?.getProp(arg.game, m.propertyName)).ToArray();
            // The buff's own value changes even when it lies on no card; only the card-side
            // updates and events are skipped then.
            buff.setPropRaw(name, arg.getVar(VAR_VALUE));
            if (card == null)
                return;
            // This filters again with the same condition, so modifiers[i] lines up with
            // cardValues[i] as long as getModifiers returns the same modifiers in the same order
            // both times.
            var modifiers = buff.getModifiers().Where(m => m.relatedPropName == name).ToArray();
            for (int i = 0; i < modifiers.Length; i++)
            {
                // updateValue gets the buff's value from before the change, and then the card
                // property is read again; an event follows only when it now differs from what it
                // was. If the property is set from 2 to 2, updateValue still runs, but an
                // unchanged card value raises nothing.
                await modifiers[i].updateValue(arg.game, card, buff, before);
                var after = card.getProp(arg.game, modifiers[i].propertyName);
                if (!Equals(cardValues[i], after))
                    await CardPropChangeEventDefine.doEvent(arg.game, card, modifiers[i].propertyName, cardValues[i], after);
            }
        }
        public static Task<EventArg> doEvent(CardEngine game, Buff buff, string propName, object value)
        {
            var arg = new EventArg(game, game.getEventDefine<BuffPropertyChangeEventDefine>());
            arg.setVar(VAR_BUFF, buff);
            arg.setVar(VAR_PROP_NAME, propName);
            arg.setVar(VAR_VALUE, value);
            return game.triggers.doEvent(arg);
        }
    }

    /// <summary>
    /// Shows a card to players or hides it from them.
    /// </summary>
    public class ChangeCardVisibilityEventDefine : EventDefine, ICardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_PLAYER = "玩家";
        public const string VAR_VISIBLE = "可见";
        public ChangeCardVisibilityEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_PLAYER, type = typeof(Player) },
                new EventVariableInfo { name = VAR_VISIBLE, type = typeof(bool) },
            };
        }
        /// <summary>
        /// Changes no state; the card, the player and the visible flag are only carried by the
        /// event.
        /// </summary>
        public override Task execute(IEventArg arg) => Task.CompletedTask;
        public static Task<EventArg> doEvent(CardEngine game, Card card, Player player, bool visible)
        {
            var arg = new EventArg(game, game.getEventDefine<ChangeCardVisibilityEventDefine>());
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_VISIBLE, visible);
            return game.triggers.doEvent(arg);
        }
        ICard ICardEventDefine.getCard(IEventArg arg) => arg.getVar<Card>(VAR_CARD);
    }
}
namespace TouhouCardEngine
{
    /// <summary>
    /// A buff's property is hidden from or shown to a player.
    /// </summary>
    public class ChangeBuffPropVisibilityEventDefine : EventDefine
    {
        public const string VAR_BUFF = "增益";
        public const string VAR_PROP_NAME = "属性名称";
        public const string VAR_PLAYER = "玩家";
        public const string VAR_INVISIBLE = "不可见";
        public ChangeBuffPropVisibilityEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_BUFF, type = typeof(Buff) },
                new EventVariableInfo { name = VAR_PROP_NAME, type = typeof(string) },
                new EventVariableInfo { name = VAR_PLAYER, type = typeof(Player) },
                new EventVariableInfo { name = VAR_INVISIBLE, type = typeof(bool) },
            };
        }
        public override Task execute(IEventArg arg)
        {
            var buff = arg.getVar<Buff>(VAR_BUFF);
            // Visibility is kept per pair of property name and player, so hiding a property from
            // one player leaves it shown to the others.
            var key = (arg.getVar<string>(VAR_PROP_NAME), arg.getVar<Player>(VAR_PLAYER));
            // True adds the pair to the buff's invisibleProps, and false removes it.
            if (arg.getVar<bool>(VAR_INVISIBLE))
                buff.invisibleProps.Add(key);
            else
                buff.invisibleProps.Remove(key);
            return Task.CompletedTask;
        }
        public static Task<EventArg> doEvent(CardEngine game, Buff buff, string propName, Player player, bool invisible)
        {
            var arg = new EventArg(game, game.getEventDefine<ChangeBuffPropVisibilityEventDefine>());
            arg.setVar(VAR_BUFF, buff);
            arg.setVar(VAR_PROP_NAME, propName);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_INVISIBLE, invisible);
            return game.triggers.doEvent(arg);
        }
    }
}
