/*
 * Holds player property key names as string constants; unlike the CARD keys, these values begin
 * with a capital letter.
 */
namespace TouhouHeartstone
{
    public static class PLAYER
    {
        public const string ISPREPARED = "IsPrepared";
        public const string GEM = "Gem";
        public const string MAXGEM = "MaxGem";
        public const string FATIGUE = "Fatigue";
        public const string TURNCOUNT = "TurnCount";

        public const string START_DECK = "StartDeck";
    }
}
