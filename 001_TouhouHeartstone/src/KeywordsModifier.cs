/*
 * Modifies the card's DEFINE.KEYWORDS string array with a set, remove or other modify type. After
 * being added, it also initialises consumable keywords for any change that is not a removal.
 * ToString prints the operation together with its keywords.
 */
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class KeywordsModifier : StringArrayModifier
    {
        public KeywordsModifier(ModifyType modifyType, params string[] keywords) :
            base(DEFINE.KEYWORDS, modifyType, keywords)
        {
        }

        public override async Task afterAdd(IGame game, Card card, Buff buff)
        {
            await base.afterAdd(game, card, buff);

            var keywords = getValueGeneric(buff);

            // Removal skips initialisation. Set and every other type pass the buff's resolved
            // keywords to InitConsumableKeywords.
            if (modifyType != ModifyType.remove)
            {
                await THHCard.InitConsumableKeywords(card, keywords, game);
            }
        }

        public override PropModifier Clone()
        {
            return new KeywordsModifier(modifyType, CollectionHelper.Clone(defaultValue));
        }

        public override string ToString()
        {
            var value = defaultValue;

            switch (modifyType)
            {
                case ModifyType.set:
                    // An empty array prints as "empty", so a set with no keywords gives "keywords
                    // = empty".
                    return $"keywords = {((value.Length != 0) ? string.Join(",", value) : "empty")}";
                case ModifyType.remove:
                    return $"keywords - {((value.Length != 0) ? string.Join(",", value) : "empty")}";
                default:
                    return $"keywords + {((value.Length != 0) ? string.Join(",", value) : "empty")}";
            }
        }
    }
}
