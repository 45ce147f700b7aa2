/*
 * Wrapper around one TableCard in the discover dialog. Awake subscribes to the card's click, drag
 * and pointer events. Each callback re-raises its event with this wrapper as sender and drops the
 * card argument, so listeners such as DiscoverDialog can find the item in their own lists.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable
{
    /// <summary>
    /// 发现项。（主要是一张Card及其相关方法）
    /// </summary>
    public class DiscoverItem : MonoBehaviour
    {
        /// <summary>
        /// 点击。
        /// </summary>
        public event Action<DiscoverItem, PointerEventData> onClick;
        /// <summary>
        /// 开始拖动。
        /// </summary>
        public event Action<DiscoverItem, PointerEventData> onBeginDrag;
        /// <summary>
        /// 拖动。
        /// </summary>
        public event Action<DiscoverItem, PointerEventData> onDrag;
        /// <summary>
        /// 结束拖动。
        /// </summary>
        public event Action<DiscoverItem, PointerEventData> onEndDrag;
        /// <summary>
        /// 鼠标移入。
        /// </summary>
        public event Action<DiscoverItem, PointerEventData> onPointerEnter;
        /// <summary>
        /// 鼠标移出。
        /// </summary>
        public event Action<DiscoverItem, PointerEventData> onPointerExit;

        /// <summary>
        /// 卡牌。
        /// </summary>
        public TableCard card => _card;

        /// <summary>
        /// This must be assigned in the inspector before Awake, which subscribes to its events
        /// through the card property.
        /// </summary>
        [SerializeField]
        private TableCard _card;

        /// <summary>
        /// 销毁。
        /// </summary>
        public void destroy()
        {
            // Object.Destroy takes effect at the end of the frame, so the item still exists for
            // the rest of the current one.
            UnityEngine.Object.Destroy(gameObject);
        }

        private void Awake()
        {
            // Drag events are relayed as well, even though DiscoverDialog listens only to click
            // and pointer enter or exit.
            card.onClick += OnPointerClickCallback;
            card.onBeginDrag += OnBeginDragCallback;
            card.onDrag += OnDragCallback;
            card.onEndDrag += OnEndDragCallback;
            card.onPointerEnter += OnPointerEnterCallback;
            card.onPointerExit += OnPointerExitCallback;
        }

        private void OnPointerClickCallback(TableCard card, PointerEventData eventData)
        {
            // The event data passes through unchanged; only the sender changes from the card to
            // this item.
            onClick?.Invoke(this, eventData);
        }

        private void OnBeginDragCallback(TableCard card, PointerEventData eventData)
        {
            onBeginDrag?.Invoke(this, eventData);
        }

        private void OnDragCallback(TableCard card, PointerEventData eventData)
        {
            onDrag?.Invoke(this, eventData);
        }

        private void OnEndDragCallback(TableCard card, PointerEventData eventData)
        {
            onEndDrag?.Invoke(this, eventData);
        }

        private void OnPointerEnterCallback(TableCard card, PointerEventData eventData)
        {
            onPointerEnter?.Invoke(this, eventData);
        }
        
        private void OnPointerExitCallback(TableCard card, PointerEventData eventData)
        {
            onPointerExit?.Invoke(this, eventData);
        }
    }
}
