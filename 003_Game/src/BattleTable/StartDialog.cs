/*
 * Opening panel that holds two mulligan dialogs and an opponent card list. setHomebrewMode shows
 * the opponent list and the homebrew dialog, while setCustomMode hides both and shows the custom
 * dialog. Each mode setter records which dialog getMulliganDialog returns. Awake subscribes the
 * same handlers to both dialogs, so listeners get one set of mulligan events whichever mode is
 * active.
 */
using System;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 开始面板。
    /// </summary>
    public class StartDialog : MonoBehaviour
    {
        [SerializeField]
        private CardUIList _homebrewOpponentCards;
        [SerializeField]
        private MulliganDialog _homebrewMulliganDialog;
        [SerializeField]
        private MulliganDialog _customMulliganDialog;

        /// <summary>
        /// 是否显示。
        /// </summary>
        public bool isShowing => gameObject.activeSelf;

        /// <summary>
        /// This is null until setHomebrewMode or setCustomMode has run, so one of them must be
        /// called before getMulliganDialog.
        /// </summary>
        private MulliganDialog _activeMulliganDialog;

        /// <summary>
        /// These are declared as events, so outside code can only add or remove handlers, unlike
        /// the delegate fields on MulliganDialog.
        /// </summary>
        public event Action<int> onMulliganItemPointerEnter;
        public event Action<int> onMulliganItemPointerExit;
        public event Action<int> onMulliganItemClicked;
        public event Action onMulliganAccept;

        /// <summary>
        /// 显示/隐藏。
        /// </summary>
        /// <param name="active">显示/隐藏。</param>
        public void setActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// 设置为HomeBrew模式。
        /// </summary>
        public void setHomebrewMode()
        {
            // The two mode setters switch the same three objects in opposite ways, so after either
            // call exactly one mulligan dialog is active.
            _homebrewOpponentCards.gameObject.SetActive(true);
            _homebrewMulliganDialog.setActive(true);
            _customMulliganDialog.setActive(false);
            _activeMulliganDialog = _homebrewMulliganDialog;
        }

        /// <summary>
        /// 设置为自订模式。
        /// </summary>
        public void setCustomMode()
        {
            _homebrewOpponentCards.gameObject.SetActive(false);
            _homebrewMulliganDialog.setActive(false);
            _customMulliganDialog.setActive(true);
            _activeMulliganDialog = _customMulliganDialog;
        }

        /// <summary>
        /// 清空。
        /// </summary>
        public void clearChoices()
        {
            // All three are cleared whatever the mode, so choices from one mode do not carry into
            // the other.
            _homebrewOpponentCards.clear();
            _homebrewMulliganDialog.clearChoices();
            _customMulliganDialog.clearChoices();
        }

        /// <summary>
        /// 获取对手Custom牌。
        /// </summary>
        /// <returns>Custom牌显示。</returns>
        public CardUIList getOpponentCustomCards()
        {
            // Returns the same list that setHomebrewMode shows and setCustomMode hides.
            return _homebrewOpponentCards;
        }

        /// <summary>
        /// 获取换牌弹窗。
        /// </summary>
        /// <returns>换牌弹窗。</returns>
        public MulliganDialog getMulliganDialog()
        {
            return _activeMulliganDialog;
        }

        private void Awake()
        {
            // The relayed events carry no mode. To tell which dialog raised one, compare it with
            // what getMulliganDialog returns.
            _homebrewMulliganDialog.onItemPointerEnter += onMulliganItemPointerEnterCallback;
            _homebrewMulliganDialog.onItemPointerExit += onMulliganItemPointerExitCallback;
            _homebrewMulliganDialog.onItemClicked += onMulliganItemClickedCallback;
            _homebrewMulliganDialog.onAccept += onMulliganAcceptCallback;

            _customMulliganDialog.onItemPointerEnter += onMulliganItemPointerEnterCallback;
            _customMulliganDialog.onItemPointerExit += onMulliganItemPointerExitCallback;
            _customMulliganDialog.onItemClicked += onMulliganItemClickedCallback;
            _customMulliganDialog.onAccept += onMulliganAcceptCallback;
        }

        private void onMulliganItemPointerEnterCallback(int index)
        {
            onMulliganItemPointerEnter?.Invoke(index);
        }

        private void onMulliganItemPointerExitCallback(int index)
        {
            onMulliganItemPointerExit?.Invoke(index);
        }

        private void onMulliganItemClickedCallback(int index)
        {
            onMulliganItemClicked?.Invoke(index);
        }

        private void onMulliganAcceptCallback()
        {
            onMulliganAccept?.Invoke();
        }
    }
}
