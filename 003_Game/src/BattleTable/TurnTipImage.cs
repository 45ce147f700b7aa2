/*
 * Turn banner: setFriendly picks the sprite for the player's or the opponent's turn. play
 * activates the object and starts the Animator's Display state, so the sprite should be chosen
 * before play.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 回合提示图片。
    /// </summary>
    public class TurnTipImage : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private Image _image;
        [SerializeField]
        private Sprite _yourTurn;
        [SerializeField]
        private Sprite _oppoTurn;

        /// <summary>
        /// 显示/隐藏。
        /// </summary>
        /// <param name="active">显示/隐藏。</param>
        public void setActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// 设置是否是友方的回合。
        /// </summary>
        /// <param name="friendly">友方回合。</param>
        public void setFriendly(bool friendly)
        {
            _image.sprite = friendly ? _yourTurn : _oppoTurn;
        }

        /// <summary>
        /// 播放。
        /// </summary>
        public void play()
        {
            // Activation comes first because an Animator on an inactive GameObject does not play.
            setActive(true);
            _animator.Play("Display");
        }
    }
}
