/*
 * Rating dialog that wraps a RatingCardList and an accept button. Awake subscribes to the list's
 * pointer, click and vote events and re-raises them as item indices through public delegate
 * fields. The accept button raises onAccept. Items are created and cleared through the list, and
 * getItem and indexOf map between indices and items.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 评分弹窗。
    /// </summary>
    public class CardRatingDialog : MonoBehaviour
    {
        /// <summary>
        /// These are plain delegate fields rather than events, so assigning with = replaces any
        /// handler already attached, while += adds one.
        /// </summary>
        public Action<int> onItemPointerEnter;
        public Action<int> onItemPointerExit;
        public Action<int> onItemClicked;
        public Action<int, bool> onItemVoteClick;
        public Action onAccept;

        [SerializeField]
        private RatingCardList _cardList;
        [SerializeField]
        private Button _acceptButton;

        /// <summary>
        /// 显示/隐藏。
        /// </summary>
        /// <param name="active">显示/隐藏。</param>
        public void setActive(bool active)
        {
            // This only toggles the GameObject, so existing items stay in the list across hide and
            // show.
            gameObject.SetActive(active);
        }

        /// <summary>
        /// 获取选项。
        /// </summary>
        /// <param name="index">索引。</param>
        /// <returns>选项。</returns>
        public RatingCardItem getItem(int index)
        {
            return _cardList.getItem(index);
        }

        /// <summary>
        /// 获取索引。
        /// </summary>
        /// <param name="item">选项。</param>
        /// <returns>索引。</returns>
        public int indexOf(RatingCardItem item)
        {
            return _cardList.indexOf(item);
        }

        /// <summary>
        /// 添加选项。
        /// </summary>
        /// <returns>选项。</returns>
        public RatingCardItem addChoice()
        {
            return _cardList.add();
        }

        /// <summary>
        /// 清空选项。
        /// </summary>
        public void clearChoices()
        {
            _cardList.clear();
        }

        private void Awake()
        {
            _acceptButton.onClick.AddListener(onAcceptButtonClickCallback);
            _cardList.onItemPointerEnter += onItemPointerEnterCallback;
            _cardList.onItemPointerExit += onItemPointerExitCallback;
            _cardList.onItemClicked += onItemClickCallback;
            // The vote relay is an inline lambda, so unlike the named handlers it cannot later be
            // removed by name.
            _cardList.onVoteClick += (int index, bool vote) => onItemVoteClick?.Invoke(index, vote);
        }

        private void onItemPointerEnterCallback(int index)
        {
            onItemPointerEnter?.Invoke(index);
        }

        private void onItemPointerExitCallback(int index)
        {
            onItemPointerExit?.Invoke(index);
        }

        private void onItemClickCallback(int index)
        {
            onItemClicked?.Invoke(index);
        }

        private void onAcceptButtonClickCallback()
        {
            onAccept?.Invoke();
        }
    }
}
