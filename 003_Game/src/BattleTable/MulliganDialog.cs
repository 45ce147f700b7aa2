/*
 * Mulligan dialog around a MulliganCardList. Awake relays the list's pointer enter, pointer exit
 * and click events as item indices through public delegate fields, and the accept button raises
 * onAccept. setWaiting swaps the accept button for a waiting text. Items are added, looked up and
 * cleared through the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 换牌弹窗。
    /// </summary>
    public class MulliganDialog : MonoBehaviour
    {
        /// <summary>
        /// These are delegate fields, not events. StartDialog attaches to them with +=, so
        /// assigning one with = elsewhere would drop its handlers.
        /// </summary>
        public Action<int> onItemPointerEnter;
        public Action<int> onItemPointerExit;
        public Action<int> onItemClicked;
        public Action onAccept;

        [SerializeField]
        private MulliganCardList _cardList;
        [SerializeField]
        private Text _waitingText;
        [SerializeField]
        private Button _acceptButton;

        /// <summary>
        /// 显示/隐藏。
        /// </summary>
        /// <param name="active">显示/隐藏。</param>
        public void setActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// 显示等待文本。
        /// </summary>
        /// <param name="waiting">显示。</param>
        public void setWaiting(bool waiting)
        {
            // The waiting text and accept button are always set opposite, so while waiting there
            // is no accept button to press and onAccept cannot be raised from it.
            _waitingText.gameObject.SetActive(waiting);
            _acceptButton.gameObject.SetActive(!waiting);
        }

        /// <summary>
        /// 获取选项。
        /// </summary>
        /// <param name="index">索引。</param>
        /// <returns>选项。</returns>
        public MulliganCardItem getItem(int index)
        {
            // These indices are the same ones the list reports through onItemClicked and the
            // pointer callbacks.
            return _cardList.getItem(index);
        }

        /// <summary>
        /// 获取索引。
        /// </summary>
        /// <param name="item">选项。</param>
        /// <returns>索引。</returns>
        public int indexOf(MulliganCardItem item)
        {
            return _cardList.indexOf(item);
        }

        /// <summary>
        /// 添加选项。
        /// </summary>
        /// <returns>选项。</returns>
        public MulliganCardItem addChoice()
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
            // Each handler is attached once here and never removed in this class, so it lasts as
            // long as the dialog.
            _acceptButton.onClick.AddListener(onAcceptButtonClickCallback);
            _cardList.onItemPointerEnter += onItemPointerEnterCallback;
            _cardList.onItemPointerExit += onItemPointerExitCallback;
            _cardList.onItemClicked += onItemClickCallback;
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
