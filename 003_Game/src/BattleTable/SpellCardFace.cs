/*
 * Adds nothing to the base card face, giving spell cards their own component type.
 */
namespace Game.BattleTable {
    public class SpellCardFace : CardFace {
    }
}
