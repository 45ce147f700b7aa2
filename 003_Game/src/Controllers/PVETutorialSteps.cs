/*
 * Numbers the PVE tutorial steps in order, from 0 for not started up to 3 for a started run.
 */
namespace Controllers
{
    public static class PVETutorialSteps
    {
        public const int NotStarted = 0;
        public const int PVEEntered = 1;
        public const int CharacterSelected = 2;
        public const int RunStarted = 3;
    }
}
