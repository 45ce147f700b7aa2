/*
 * Collects card property key names as compile-time string constants, so any code that reads or
 * writes these properties shares one spelling per key instead of repeating string literals.
 */
namespace TouhouHeartstone
{
    public static class CARD
    {
        public const string CURRENT_LIFE = "currentLife";
        public const string ARMOR = "armor";
        public const string SILENCE = "silence";
        public const string ISDEAD = "isDead";
        public const string ISREADY = "isReady";
        public const string ATTACK_TIMES = "attackTimes";
        public const string CHARGED_LEVEL = "chargedLevel";
        public const string IS_USED = "isUsed";
        public const string HAS_SHIELD = "hasShield";
        public const string HAS_STEALTH = "hasStealth";
        public const string IS_FROZEN = "isFrozen";
    }
}
