/*
 * Defines the string identifiers that tag cards with keyword abilities; other code checks a card
 * for a keyword by passing one of these constants, as in hasKeyword(game, KEYWORD.MISSION). The
 * string value is what gets compared, and it can differ from the field name, as CAN_BE_CHARGED
 * maps to "preheat". SECRET is marked obsolete, and TRAP carries the same label above it.
 */
namespace TouhouHeartstone
{
    public class KEYWORD
    {
        //嘲讽
        public const string TAUNT = "taunt";
        //冲锋
        public const string CHARGE = "charge";
        //急速
        public const string RUSH = "rush";
        //护盾
        public const string SHIELD = "shield";
        //隐匿
        public const string STEALTH = "stealth";
        //永久隐匿
        public const string PERMANENTSTEALTH = "permanentStealth";
        //吸血
        public const string DRAIN = "drain";
        public const string POISONOUS = "poisonous";
        //灵巧
        public const string ELUSIVE = "elusive";
        //冻结
        public const string FROZEN = "frozen";
        //唯一
        public const string UNIQUE = "unique";
        public const string AUTOCAST = "autocast";
        /// <summary>
        /// Multi-word values mix casing styles, for example cantattack against battleCry, so new
        /// code should reference the constant rather than retype the string.
        /// </summary>
        public const string CANTATTACK = "cantattack";
        //迅连
        public const string WINDFURY = "windfury";
        //免疫
        public const string IMMUNITY = "immunity";
        //陷阱
        [System.Obsolete]
        public const string SECRET = "secret";
        //奇袭
        public const string MISSION = "mission";
        //永久冻结
        public const string PERMANENT_FROZEN = "permanentFrozen";
        //蓄力
        public const string CAN_BE_CHARGED = "preheat";
        //不可用，无法被玩家打出
        public const string UNPLAYABLE = "unplayable";
        public const string ILLUSIVE = "illusive";
        //退场
        public const string VANISH = "vanish";
        //战吼
        public const string BATTLECRY = "battleCry";
        //回响
        public const string DEATHRATTLE = "deathRattle";
        //陷阱
        public const string TRAP = "trap";
        //充能
        public const string CHARGED = "charged";
        //连击
        public const string COMBO = "combo";
        //时停
        public const string TIMESTOP = "timestop";
        //禁锢
        public const string SHACKLE = "shackle";
        //封印
        public const string SEAL = "seal";
        public const string FAITHDUEL = "faithduel";
    }
}
