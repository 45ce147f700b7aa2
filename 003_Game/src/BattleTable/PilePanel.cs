/*
 * Pile view that lists cards cloned from a hidden template and reports pointer enter and exit on
 * them as indices into _cards. addCard clones and subscribes, and clearCards unsubscribes from and
 * destroys every clone. getCard and indexOf map between indices and TableCard, and the close
 * button raises onCloseButtonClicked. Visibility is the GameObject's own active flag.
 */
using System;
using System.Collections.Generic;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 牌堆界面。
    /// </summary>
    public class PilePanel : MonoBehaviour
    {
        /// <summary>
        /// Insertion order here defines the indices passed to onItemPointerEnter, onItemPointerExit
        /// and getCard.
        /// </summary>
        [SerializeField]
        private List<PilePanelItem> _cards = new List<PilePanelItem>();
        [SerializeField]
        private GameObject _itemTemplate;
        [SerializeField]
        private Transform _itemRoot;
        [SerializeField]
        private Text _title;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private Text _closeButtonText;

        public Action onCloseButtonClicked;
        public Action<int> onItemPointerEnter;
        public Action<int> onItemPointerExit;

        /// <summary>
        /// 是否正在显示。
        /// </summary>
        public bool isShowing => gameObject.activeSelf;

        /// <summary>
        /// 设置显示。
        /// </summary>
        /// <param name="active">显示。</param>
        public void setActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// 设置关闭按钮文本。
        /// </summary>
        /// <param name="text">文本。</param>
        public void setCloseButtonText(string text)
        {
            _closeButtonText.text = text;
        }

        /// <summary>
        /// 设置标题文本。
        /// </summary>
        /// <param name="title">文本。</param>
        public void setTitleText(string title)
        {
            _title.text = title;
        }

        /// <summary>
        /// 添加卡牌。
        /// </summary>
        /// <returns></returns>
        public PilePanelItem addCard()
        {
            // The clone is activated explicitly because Awake deactivates the template and clones
            // copy that state. Unlike the discover dialog, no depth offset is applied.
            var item = GameObject.Instantiate(_itemTemplate, _itemRoot).GetComponent<PilePanelItem>();
            item.gameObject.SetActive(true);
            _cards.Add(item);
            item.onPointerEnter += onItemPointerEnterCallback;
            item.onPointerExit += onItemPointerExitCallback;
            return item;
        }

        /// <summary>
        /// 获取选项。
        /// </summary>
        /// <param name="index">索引。</param>
        /// <returns>选项。</returns>
        public TableCard getCard(int index)
        {
            // As with any List indexer, an index outside 0 to count minus one throws
            // ArgumentOutOfRangeException.
            return _cards[index].card;
        }

        /// <summary>
        /// 获取选项索引。
        /// </summary>
        /// <param name="card">索引项。</param>
        /// <returns>索引。</returns>
        public int indexOf(TableCard card)
        {
            // Returns -1 when no item holds the card.
            return _cards.FindIndex(i => i.card == card);
        }

        /// <summary>
        /// 清空选项。
        /// </summary>
        public void clearCards()
        {
            foreach (var item in _cards)
            {
                item.onPointerEnter -= onItemPointerEnterCallback;
                item.onPointerExit -= onItemPointerExitCallback;
                // Destruction is deferred to the end of the frame, so the list is cleared right
                // after to stop callbacks and getCard from reaching items that are being
                // destroyed.
                item.destroy();
            }
            _cards.Clear();
        }

        private void Awake()
        {
            _closeButton.onClick.AddListener(onCloseButtonClickCallback);
            // Hiding the template keeps it out of the pile while it still serves as the source for
            // clones.
            _itemTemplate.SetActive(false);
        }

        private void onCloseButtonClickCallback()
        {
            onCloseButtonClicked?.Invoke();
        }

        private void onItemPointerEnterCallback(PilePanelItem item, PointerEventData pointerData)
        {
            // IndexOf yields -1 for an item that is no longer in _cards.
            onItemPointerEnter?.Invoke(_cards.IndexOf(item));
        }

        private void onItemPointerExitCallback(PilePanelItem item, PointerEventData pointerData)
        {
            onItemPointerExit?.Invoke(_cards.IndexOf(item));
        }
    }
}
