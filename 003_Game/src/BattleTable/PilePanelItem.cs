/*
 * One card entry in the pile panel. It raises its own pointer enter and exit events, with itself
 * as sender, when Unity's EventSystem reports the pointer entering or leaving it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable
{
    /// <summary>
    /// UI堆放选项。
    /// </summary>
    public class PilePanelItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// 鼠标移入。
        /// </summary>
        public event Action<PilePanelItem, PointerEventData> onPointerEnter;
        /// <summary>
        /// 鼠标移出。
        /// </summary>
        public event Action<PilePanelItem, PointerEventData> onPointerExit;

        /// <summary>
        /// 卡牌。
        /// </summary>
        public TableCard card => _card;

        [SerializeField]
        private TableCard _card;

        /// <summary>
        /// 销毁。
        /// </summary>
        public void destroy()
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        /// <summary>
        /// These handlers are implemented explicitly, so the EventSystem reaches them through the
        /// interface rather than as public methods on the class.
        /// </summary>
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            onPointerEnter?.Invoke(this, eventData);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            onPointerExit?.Invoke(this, eventData);
        }
    }
}
