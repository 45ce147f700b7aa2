using System.Collections.Generic;
using System.Threading.Tasks;

namespace TouhouCardEngine.Interfaces
{
    /// <summary>
    /// A game as the rules see it: events go through its triggers, and its log and random numbers are shared.
    /// </summary>
    public interface IGame
    {
        ITriggerManager triggers { get; }
        ILogger logger { get; }
        int randomInt(int min, int max);
        float randomFloat(float min, float max);
    }

    public interface IPlayer
    {
        int id { get; }
        string name { get; }
    }

    public interface ICardData
    {
        int id { get; }
    }

    public interface ICard : ICardData
    {
        bool isEffectEnabled(IBuff buff, IEffect effect);
        bool isSilenced(IGame game);
    }

    public interface IBuff
    {
        int instanceID { get; }
    }

    public interface IEffect
    {
        Task execute(EffectEnv env);
    }

    public interface IEventArg
    {
        CardEngine game { get; }
        EventDefine define { get; }
        bool isCanceled { get; set; }
        IEventArg parent { get; }
        object getVar(string varName);
        T getVar<T>(string varName);
        void setVar(string varName, object value);
    }

    public interface ILogger
    {
        void log(string msg);
        void log(string channel, string msg);
        void logTrace(string msg);
        void logTrace(string channel, string msg);
        void logWarn(string msg);
        void logError(string msg);
    }

    public interface ITriggerManager
    {
        Task<EventArg> doEvent(EventArg arg);
        void register(EventTriggerTime time, Trigger trigger);
        void registerDelayed(EventTriggerTime time, Trigger trigger);
        int removeAll(EventTriggerTime time, System.Predicate<Trigger> match);
        IEventArg[] getRecordedEvents(bool includeCanceled = false, bool includeChildren = true);
        EventArg currentEvent { get; }
    }

    /// <summary>
    /// An event whose main card can be read from its argument.
    /// </summary>
    public interface ICardEventDefine
    {
        ICard getCard(IEventArg arg);
    }

    /// <summary>
    /// An event that touches several cards at once.
    /// </summary>
    public interface IMassCardEventDefine
    {
        ICard[] getCards(IEventArg arg);
    }

    /// <summary>
    /// An effect that is only on while its card lies in one of the named piles.
    /// </summary>
    public interface IPileRangedEffect
    {
        string[] getPiles();
    }

    /// <summary>
    /// An effect that is enabled and disabled with its card's pile instead of being used.
    /// </summary>
    public interface IPassiveEffect
    {
    }

    /// <summary>
    /// An effect that fires when an event it registered for happens.
    /// </summary>
    public interface IEventEffect
    {
        Task onTrigger(EffectEnv env);
    }

    /// <summary>
    /// Something in an effect's graph that can be walked over, such as a node or a port.
    /// </summary>
    public interface ITraversable
    {
    }
}
