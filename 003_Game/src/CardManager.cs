/*
 * Keeps the card pools the game has loaded and finds their defines.
 */
namespace Game
{
    public class CardManager
    {
    }
}
