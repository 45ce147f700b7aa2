/*
 * Card list entry for the mulligan dialog that adds a mark object on top of the base card item,
 * shown or hidden through setMarkVisible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 调度卡牌列表项。
    /// </summary>
    public class MulliganCardItem : CardUIItem
    {
        [SerializeField]
        private GameObject _mark;

        /// <summary>
        /// 设置标记显示。
        /// </summary>
        /// <param name="visible">显示标记。</param>
        public void setMarkVisible(bool visible)
        {
            _mark.SetActive(visible);
        }
    }
}
