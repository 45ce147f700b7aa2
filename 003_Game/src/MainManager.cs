/*
 * The game's managers, reached from one place.
 */
namespace Game
{
    public class MainManager
    {
        public CardManager card = new CardManager();
        public EventManager eventManager = new EventManager();
    }
}
