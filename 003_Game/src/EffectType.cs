/*
 * Kinds of card effect; Active is 0, so it is the default value.
 */
namespace Game
{
    public enum EffectType
    {
        Active,
        Passive,
        Event,
        Aura,
    }
}
