/*
 * How a game is run; none is 0, so an unset mode reads as none.
 */
namespace Game
{
    public enum GameMode
    {
        none,
        local,
        remote,
        replay,
    }
}
