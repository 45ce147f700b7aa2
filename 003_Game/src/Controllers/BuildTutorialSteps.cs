/*
 * Numbers the deck-building tutorial steps in order, from 0 for not started up to 4 for saving the
 * deck.
 */
namespace Controllers
{
    public static class BuildTutorialSteps
    {
        public const int NotStarted = 0;
        public const int CreateNewDeck = 1;
        public const int SelectMaster = 2;
        public const int DragCard = 3;
        public const int SaveDeck = 4;
    }
}
