/*
 * Carries the settings used to start a match and converts them to and from a
 * MessagePack-serializable form. HearthstoneOption extends GameOption with the player order,
 * shuffle flag, timeouts, starting gem, card pools and rule mode. SerializableHearthstoneOption
 * mirrors those fields under numbered keys so they can be sent or stored, and toOption rebuilds a
 * HearthstoneOption from it. The copy constructor and both conversions pass the sortedPlayers and
 * cardPools arrays by reference, so a change made to an array through one object shows through the
 * other.
 */
using System;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public class HearthstoneOption : GameOption
    {
        /// <summary>
        /// Player order for the match; it stays null unless a caller assigns it.
        /// </summary>
        public int[] sortedPlayers;

        public bool shuffle = true;//洗牌
        /// <summary>
        /// Time limits for the opening card replacement and for each turn, defaulting to 30 and 75.
        /// </summary>
        public float timeoutForInitReplace = 30;
        public float timeoutForTurn = 75;

        public int startGem;//初始灵力

        public CardPoolInfoPack[] cardPools = new CardPoolInfoPack[0];

        public int gameRuleMode = GameRuleMode.CUSTOM;

        /// <summary>
        /// Builds a new instance on every access, so a caller may modify the result without
        /// affecting anyone else who reads Default.
        /// </summary>
        public static HearthstoneOption Default => new HearthstoneOption();

        public HearthstoneOption()
        {
        }

        /// <summary>
        /// Copies randomSeed from the base class plus every field declared here; the two arrays are
        /// shared, not cloned.
        /// </summary>
        public HearthstoneOption(HearthstoneOption copyTarget)
        {
            this.randomSeed = copyTarget.randomSeed;
            this.sortedPlayers = copyTarget.sortedPlayers;
            this.shuffle = copyTarget.shuffle;
            this.timeoutForInitReplace = copyTarget.timeoutForInitReplace;
            this.timeoutForTurn = copyTarget.timeoutForTurn;
            this.startGem = copyTarget.startGem;
            this.cardPools = copyTarget.cardPools;
            this.gameRuleMode = copyTarget.gameRuleMode;
        }
    }

    [MessagePack.MessagePackObject]
    [Serializable]
    public class SerializableHearthstoneOption
    {
        /// <summary>
        /// The key numbers fix the serialized layout, so changing or reusing one breaks data
        /// written with the old keys.
        /// </summary>
        [MessagePack.Key(0)] public int randomSeed;
        [MessagePack.Key(1)] public int[] sortedPlayers;
        [MessagePack.Key(2)] public bool shuffle;
        [MessagePack.Key(3)] public float timeoutForInitReplace;
        [MessagePack.Key(4)] public float timeoutForTurn;
        [MessagePack.Key(5)] public int startGem;
        [MessagePack.Key(6)] public CardPoolInfoPack[] cardPools;
        /// <summary>
        /// Holds gameRuleMode under a different name; the constructor and toOption map between the
        /// two.
        /// </summary>
        [MessagePack.Key(7)] public int gameRule;

        public SerializableHearthstoneOption()
        {
        }

        public SerializableHearthstoneOption(HearthstoneOption option)
        {
            this.randomSeed = option.randomSeed;
            this.sortedPlayers = option.sortedPlayers;
            this.shuffle = option.shuffle;
            this.timeoutForInitReplace = option.timeoutForInitReplace;
            this.timeoutForTurn = option.timeoutForTurn;
            this.startGem = option.startGem;
            this.gameRule = option.gameRuleMode;
            this.cardPools = option.cardPools;
        }

        public HearthstoneOption toOption()
        {
            return new HearthstoneOption()
            {
                randomSeed = this.randomSeed,
                sortedPlayers = this.sortedPlayers,
                shuffle = this.shuffle,
                timeoutForInitReplace = this.timeoutForInitReplace,
                timeoutForTurn = this.timeoutForTurn,
                startGem = this.startGem,
                gameRuleMode = this.gameRule,
                cardPools = this.cardPools,
            };
        }
    }
}
