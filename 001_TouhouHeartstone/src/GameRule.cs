/*
 * Declares four game rule logic events and two integer rule mode codes, 0 and 1.
 */
namespace TouhouHeartstone
{
    public enum GameRuleLogicType
    {
        GameStart,
        GameEnd,
        PlayerEnter,
        PlayerExit
    }

    public static class GameRuleMode
    {
        public const int CUSTOM = 0;
        public const int HOMEBREW = 1;
    }
}
