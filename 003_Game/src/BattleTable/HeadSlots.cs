/*
 * Secret slots on a hero portrait. createItem clones a hidden template but does not register it.
 * addItem or insertItem puts an item in the ordered list, subscribes to its pointer events and
 * sets its headSlots back-reference, and removeItem or clear undo that without destroying objects.
 * Each updateHead call moves every listed item one step toward the target transform that matches
 * its list index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>
    /// 头像的奥秘列表UI。
    /// </summary>
    public class HeadSlots : MonoBehaviour
    {
        /// <summary>
        /// List order decides which target transform each secret glides to.
        /// </summary>
        [SerializeField]
        private List<Secret> _itemList = new List<Secret>();
        [SerializeField]
        private GameObject _itemTemplate;
        [SerializeField]
        private Transform _itemRoot;
        /// <summary>
        /// Slot anchors by index. An index past the end uses anchor 0, so extra secrets share the
        /// first slot.
        /// </summary>
        [SerializeField]
        private Transform[] _targetTransforms;

        public event Action<Secret, HeadSlots> onItemPointerEnter;
        public event Action<Secret, HeadSlots> onItemPointerExit;

        /// <summary>
        /// 更新头像。
        /// </summary>
        /// <param name="deltaTime">增量时间。</param>
        public void updateHead(float deltaTime)
        {
            // This is the only place items move, so it has to be called repeatedly with the
            // elapsed time for items to keep easing toward their slots.
            alignItems(deltaTime);
        }

        /// <summary>
        /// 创建新项。
        /// </summary>
        /// <returns>新项。</returns>
        public Secret createItem()
        {
            var obj = GameObject.Instantiate(_itemTemplate, _itemRoot);
            obj.SetActive(true);
            // The new object is not yet in _itemList, so it neither moves nor reports pointer
            // events until addItem or insertItem is called.
            return obj.GetComponent<Secret>();
        }

        /// <summary>
        /// 增加项。
        /// </summary>
        /// <param name="item">项。</param>
        public void addItem(Secret item)
        {
            insertItem(_itemList.Count, item);
        }

        /// <summary>
        /// 插入项。
        /// </summary>
        /// <param name="position">位置。</param>
        /// <param name="item">项。</param>
        public void insertItem(int position, Secret item)
        {
            item.onPointerEnter += onItemPointerEnterCallback;
            item.onPointerExit += onItemPointerExitCallback;
            // List.Insert accepts positions 0 to Count and throws ArgumentOutOfRangeException
            // otherwise. Later items shift up one index and so glide one slot along.
            _itemList.Insert(position, item);
            item.headSlots = this;
        }

        /// <summary>
        /// 移除项。
        /// </summary>
        /// <param name="item">项。</param>
        /// <returns>是否成功移除。</returns>
        public bool removeItem(Secret item)
        {
            // Handlers are detached only when the item was in the list; for an unknown item
            // nothing changes and false is returned.
            if (_itemList.Remove(item))
            {
                item.onPointerEnter -= onItemPointerEnterCallback;
                item.onPointerExit -= onItemPointerExitCallback;
                item.headSlots = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 清空。
        /// </summary>
        public void clear()
        {
            foreach (var item in _itemList)
            {
                item.onPointerEnter -= onItemPointerEnterCallback;
                item.onPointerExit -= onItemPointerExitCallback;
                item.headSlots = null;
            }
            // Items are only detached, not destroyed, so their GameObjects stay under _itemRoot
            // for the caller to handle.
            _itemList.Clear();
        }

        private void Awake()
        {
            _itemTemplate.SetActive(false);
        }

        private void onItemPointerEnterCallback(Secret item)
        {
            onItemPointerEnter?.Invoke(item, this);
        }

        private void onItemPointerExitCallback(Secret item)
        {
            onItemPointerExit?.Invoke(item, this);
        }

        /// <summary>
        /// 对齐项位置。
        /// </summary>
        /// <param name="deltaTime">增量时间。</param>
        private void alignItems(float deltaTime)
        {
            for (int i = 0; i < _itemList.Count; i++)
            {
                var item = _itemList[i];
                updateItemTransform(item.transform, i, deltaTime);
            }
        }

        /// <summary>
        /// 更新项变换。
        /// </summary>
        /// <param name="itemTransform">变换。</param>
        /// <param name="index">项的Index。</param>
        /// <param name="deltaTime">增量时间。</param>
        private void updateItemTransform(Transform itemTransform, int index, float deltaTime)
        {
            var targetPosition = getItemTargetPosition(index);
            var distance = (targetPosition - itemTransform.localPosition).magnitude;
            // The step is proportional to the remaining distance, which gives an ease-out. With
            // distance 2 and deltaTime 0.02, the item moves 0.4 and 1.6 remains. MoveTowards never
            // overshoots, so a deltaTime of 0.1 or more snaps the item onto its target.
            itemTransform.localPosition = Vector3.MoveTowards(itemTransform.localPosition, targetPosition, distance * deltaTime * 10);
        }

        /// <summary>
        /// 获取项的目标位置。
        /// </summary>
        /// <param name="position">项的index。</param>
        /// <returns>目标位置。</returns>
        private Vector3 getItemTargetPosition(int position)
        {
            if (position < 0 || position >= _targetTransforms.Length)
            {
                position = 0;
            }
            // The anchor's world position is converted into _itemRoot's local space because items
            // are moved through localPosition.
            return _itemRoot.InverseTransformPoint(_targetTransforms[position].position);
        }
    }
}
