/*
 * Discover dialog that builds choice items from a hidden template and keeps them in order in
 * _choices. It reports clicks and pointer enter or exit as the item's index there. addChoice
 * clones the template, offsets its depth and subscribes to the item, while clearChoices
 * unsubscribes from and destroys every item. isShowing tracks the panel root's visibility
 * separately from the dialog's own GameObject, and the hide button raises onHideButtonClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 发现弹窗。
    /// </summary>
    public class DiscoverDialog : MonoBehaviour
    {
        /// <summary>
        /// The order here defines the indices reported by the callbacks and used by getCard.
        /// </summary>
        [SerializeField]
        private List<DiscoverItem> _choices = new List<DiscoverItem>();
        [SerializeField]
        private GameObject _choiceTemplate;
        [SerializeField]
        private Transform _choiceRoot;
        [SerializeField]
        private GameObject _panelRoot;
        [SerializeField]
        private Text _title;
        [SerializeField]
        private Button _hideButton;
        [SerializeField]
        private Text _hideButtonText;

        public Action<int> onItemClicked;
        public Action<int> onItemPointerEnter;
        public Action<int> onItemPointerExit;
        public Action onHideButtonClicked;

        /// <summary>
        /// Backing flag for isShowing; it stays in step with _panelRoot only when it is set through
        /// the property.
        /// </summary>
        private bool _isShowing;

        /// <summary>
        /// 是否正在显示。
        /// </summary>
        public bool isShowing
        {
            get => _isShowing;
            set
            {
                _isShowing = value;
                _panelRoot.SetActive(value);
            }
        }

        /// <summary>
        /// 设置显示。
        /// </summary>
        /// <param name="active">显示。</param>
        public void setActive(bool active)
        {
            gameObject.SetActive(active);
            this.isShowing = active;
        }

        /// <summary>
        /// 弹窗是否显示。
        /// </summary>
        /// <returns>如果显示，返回true。</returns>
        public bool IsActive()
        {
            // This reads activeSelf, so it reflects only this object's own flag, not whether a
            // parent is hidden, and it is independent of isShowing.
            return gameObject.activeSelf;
        }

        /// <summary>
        /// 设置隐藏按钮文本。
        /// </summary>
        /// <param name="text">文本。</param>
        public void setHideButtonText(string text)
        {
            _hideButtonText.text = text;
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
        /// 添加选项。
        /// </summary>
        /// <returns></returns>
        public DiscoverItem addChoice()
        {
            // Cloning under _choiceRoot places the item in the choice layout. The clone is
            // activated explicitly because Awake deactivates the template and copies keep that
            // state.
            var item = GameObject.Instantiate(_choiceTemplate, _choiceRoot).GetComponent<DiscoverItem>();
            item.gameObject.SetActive(true);
            var pos = item.transform.localPosition;
            // Each new choice gets a local z equal to minus the count before it: first 0, second
            // -1, third -2. Overlapping choices therefore get distinct depths.
            pos.z = -_choices.Count;
            item.transform.localPosition = pos;
            _choices.Add(item);
            item.onClick += onItemClickCallback;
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
            return _choices[index].card;
        }

        /// <summary>
        /// 获取选项索引。
        /// </summary>
        /// <param name="card">索引项。</param>
        /// <returns>索引。</returns>
        public int indexOf(TableCard card)
        {
            // FindIndex returns -1 when no choice holds that card.
            return _choices.FindIndex(c => c.card == card);
        }

        /// <summary>
        /// 清空选项。
        /// </summary>
        public void clearChoices()
        {
            foreach (var item in _choices)
            {
                // Handlers are removed before destroy, so the dialog stops listening to items that
                // are being destroyed.
                item.onClick -= onItemClickCallback;
                item.onPointerEnter -= onItemPointerEnterCallback;
                item.onPointerExit -= onItemPointerExitCallback;
                item.destroy();
            }
            // Object.Destroy takes effect at the end of the frame, so the list is emptied now to
            // keep indices from pointing at dying items.
            _choices.Clear();
        }

        private void Awake()
        {
            _hideButton.onClick.AddListener(onHideButtonClickCallback);
            // Hides the template so that only clones made by addChoice show.
            _choiceTemplate.SetActive(false);
        }

        private void onItemClickCallback(DiscoverItem item, PointerEventData pointer)
        {
            // IndexOf gives -1 if the item is no longer in _choices.
            onItemClicked?.Invoke(_choices.IndexOf(item));
        }

        private void onItemPointerEnterCallback(DiscoverItem item, PointerEventData pointer)
        {
            onItemPointerEnter?.Invoke(_choices.IndexOf(item));
        }

        private void onItemPointerExitCallback(DiscoverItem item, PointerEventData pointer)
        {
            onItemPointerExit?.Invoke(_choices.IndexOf(item));
        }

        private void onHideButtonClickCallback()
        {
            onHideButtonClicked?.Invoke();
        }
    }
}
