/*
 * Pairs a card pool reference with a card skin as one value, both set together through the
 * constructor.
 */
using TouhouCardEngine.Shared;
using UI;

namespace Game.BattleTable {
    public struct PoolCardSkinKey {
        public ICardPoolReference poolRef;
        public CardSkinData skin;
        
        public PoolCardSkinKey(ICardPoolReference poolRef, CardSkinData skin) {
            this.poolRef = poolRef;
            this.skin = skin;
        }
    }
}
