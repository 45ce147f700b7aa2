/*
 * Rating card list that forwards each item's vote click as the item's index in the list plus the
 * vote direction.
 */
using System;

namespace Game.BattleTable
{
    /// <summary>
    /// 评分卡牌列表。
    /// </summary>
    public class RatingCardList : CardUIList<RatingCardItem>
    {
        public event Action<int, bool> onVoteClick;

        protected override void addItemEvents(RatingCardItem item)
        {
            base.addItemEvents(item);
            // Paired with the unsubscribe in removeItemEvents, so a removed item stops reaching
            // onVoteClick.
            item.onVoteClick += onVoteClickCallback;
        }

        protected override void removeItemEvents(RatingCardItem item)
        {
            base.removeItemEvents(item);
            item.onVoteClick -= onVoteClickCallback;
        }

        private void onVoteClickCallback(RatingCardItem item, bool value)
        {
            onVoteClick?.Invoke(indexOf(item), value);
        }
    }
}
