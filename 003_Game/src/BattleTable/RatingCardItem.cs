/*
 * Card entry for the rating dialog with upvote and downvote buttons. Awake hooks both buttons to
 * onVoteClick, passing true for up and false for down. setRating, cancelRating and setAlreadyRated
 * only change colors and which root is visible, so the owner decides how a click turns into a
 * shown vote.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 评分卡牌列表项。
    /// </summary>
    public class RatingCardItem : CardUIItem
    {
        /// <summary>
        /// 投票点击。
        /// </summary>
        public event Action<RatingCardItem, bool> onVoteClick;

        [SerializeField]
        private GameObject _alreadyRatedRoot;
        [SerializeField]
        private GameObject _notRatedRoot;
        /// <summary>
        /// Tints for the two vote images: normal when no vote is shown, up or down for the chosen
        /// side, and dark for the side not chosen.
        /// </summary>
        [SerializeField]
        private Color _normalColor = Color.white;
        [SerializeField]
        private Color _upvoteColor = Color.green;
        [SerializeField]
        private Color _downvoteColor = Color.red;
        [SerializeField]
        private Color _darkColor = Color.gray;
        [SerializeField]
        private Button _upvoteButton;
        [SerializeField]
        private Button _downvoteButton;
        [SerializeField]
        private Image _upvoteImage;
        [SerializeField]
        private Image _downvoteImage;

        /// <summary>
        /// 设置投票结果。
        /// </summary>
        /// <param name="upvote">点赞。</param>
        public void setRating(bool upvote)
        {
            // For upvote true the up image takes _upvoteColor and the down image _darkColor; for
            // false it is the reverse, so exactly one side is lit.
            _upvoteImage.color = upvote ? _upvoteColor : _darkColor;
            _downvoteImage.color = upvote ? _darkColor : _downvoteColor;
        }

        /// <summary>
        /// 取消点赞/点踩。
        /// </summary>
        public void cancelRating()
        {
            _upvoteImage.color = _normalColor;
            _downvoteImage.color = _normalColor;
        }

        /// <summary>
        /// 设置已投票显示。
        /// </summary>
        /// <param name="rated">已投票。</param>
        public void setAlreadyRated(bool rated)
        {
            // The two roots are always set opposite, so exactly one of them is active.
            _alreadyRatedRoot.SetActive(rated);
            _notRatedRoot.SetActive(!rated);
        }

        protected override void Awake()
        {
            // Base setup runs before the vote buttons are wired.
            base.Awake();
            _upvoteButton.onClick.AddListener(() => onVoteClick?.Invoke(this, true));
            _downvoteButton.onClick.AddListener(() => onVoteClick?.Invoke(this, false));
        }
    }
}
