/*
 * Holds the string keys for shared game-level values: the current turn's player, the player order,
 * the turn timer, the turn count and the in-turn flag.
 */
namespace TouhouHeartstone
{
    public class GAME
    {
        public const string CURRENTPLAYER = "CurrentPlayer";  //当前回合玩家
        public const string SORTEDPLAYER = "SortedPlayer";    //玩家排序
        public const string TURNTIMER = "TurnTimer";          //回合计时器
        public const string TURNCOUNT = "TurnCount";          //回合计数
        public const string INSIDE_TURN = "InsideTurn";
    }
}
