namespace Game.BattleTable
{
    /// <summary>
    /// 调度卡牌列表。
    /// </summary>
    public class MulliganCardList : CardUIList<MulliganCardItem>
    {
    }
}
