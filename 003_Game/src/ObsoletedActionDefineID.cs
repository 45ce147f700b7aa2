/*
 * Assigns each retired action name its own negative ID, running downward by one from -2 to -14, so
 * none of them can collide with a non-negative ID.
 */
namespace Game
{
    // 过时的ActionDefineID
    // 仅供迁移时使用
    public static class ObsoletedActionDefineID
    {
        /// <summary>
        /// Numbering starts at -2; -1 is not assigned here.
        /// </summary>
        public const int DealSpecificDamageToSpecificNumberOfRandomTarget = -2;
        public const int DealSpecificSpellDamageToSpecificNumberOfRandomTarget = -3;
        public const int DealSpecificSpellDamageToTargets = -4;
        public const int GetCardsCount = -5;
        public const int GetCardsInDeckWithCondition = -6;
        public const int GetCardsWithCondition = -7;
        public const int GetRandomCardDefine = -8;
        public const int GetRandomCard = -9;
        public const int GetTarget = -10;
        public const int HealSpecificAmountToTargets = -11;
        public const int IsCardDefineCollectible = -12;
        public const int IsPlayerPileChanged = -13;
        public const int IsSpellCard = -14;
    }
}
