/*
 * Card kinds for selection, marked obsolete; Spell is 0 and Skill is 4.
 */
namespace Game
{
    [System.Obsolete]
    public enum CardDefineSelect
    {
        Spell,
        Servant,
        Item,
        Master,
        Skill,
    }
}
