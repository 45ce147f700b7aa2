/*
 * The game's managers, reached from one place.
 */
namespace Game
{
    public class MainManager
    {
        public MainManager()
        {
            card = new CardManager(this);
        }
        public CardManager card;
        public EventManager eventManager = new EventManager();
    }
}
