/*
 * Holds shared string constants used as property keys, card type names, target types and effect
 * tags, plus an internal exception type that carries only a message. The constants give one
 * spelling for each key wherever it is read or written.
 */
using UnityEngine;

namespace TouhouHeartstone
{
    internal class ContentException : System.Exception
    {
        public ContentException(string msg) : base(msg)
        {
        }
    }
    public class DEFINE
    {
        /// <summary>
        /// Key of the player property that holds the deck.
        /// </summary>
        public const string PLAYER_PROP_DECK = "deck";
		
		public const string SERVANT = "Servant";
		public const string MASTER = "Master";
		public const string SKILL = "Skill";
		public const string SPELL = "Spell";
		public const string ITEM = "Item";
		
		public const string CHARACTER_ID = "characterId";
		
		public const string LIFE = "life";
		public const string ISTOKEN = "isToken";
		
		public const string COST = "cost";
		public const string ATTACK = "attack";
		public const string SPELL_DAMAGE = "spellDamage";
		public const string DAMAGE_REDUCE = "damageReduce";
		
		public const string KEYWORDS = "keywords";
		
		public const string ELEMENTAL_SPELL = "elementalSpell";
		public const string DOWSE = "dowse";
		public const string TAGS = "tags";

		public const string CARD_PROP_SKILL_ID = "skillId";
		public const string CARD_PROP_SKILL_REF = "skillRef";
		
		public const string TARGET_TYPE_CHARACTER = "Character";
		/// <summary>
		/// Has the same value as SERVANT, so either constant matches the same string.
		/// </summary>
		public const string TARGET_TYPE_SERVANT = "Servant";
		
		/// <summary>
		/// These keys start with an underscore, unlike the other property keys above.
		/// </summary>
		public const string CLONE_SOURCE = "_CLONE_SOURCE";
		public const string EDITABLE = "_EDITABLE";
		public const string CONJOINED_CARDS = "_CONJOINED_CARDS";
    }
    public class EFFECTTAG
    {
        public const string ACTIVE_PLAYED = "played";
        public const string PASSIVE_LASTWORD = "lastword";
        public const string EVENT_TRAP = "trap";
    }
}
