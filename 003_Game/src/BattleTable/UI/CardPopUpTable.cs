/*
 * Adapts the shared card pop-up to the battle board. It draws a token card on a board-style card
 * through TableHelper.setCardDefine and returns that task so callers can await the token's setup.
 * initTable only stores the board manager reference.
 */
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.CostFunctions;
using UI;
using UnityEngine;
using UnityUtility;

namespace Game.BattleTable.UI
{
    public class CardPopUpTable : CardPopUp
    {
        private BattleTableManager table;

        [SerializeField]
        private TableCard _tokenCard;

        public void initTable(BattleTableManager tbl)
        {
            table = tbl;
        }
        protected override Task setTokenCardDefine(CardDefine card, CardSkinData skin, CardManager cardManager)
        {
            return TableHelper.setCardDefine(_tokenCard, card, skin, cardManager);
        }
    }
}
