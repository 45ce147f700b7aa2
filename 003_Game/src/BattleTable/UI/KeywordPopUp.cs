/*
 * Builds keyword tooltip entries from parallel title and description arrays, then forces a layout
 * pass so each entry's height is known. It then packs the entries into groups, closing a group
 * once its summed height passes _maxGroupHeight, and moves each entry under its group's transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BJSYGameCore;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BattleTable.UI
{
    public class KeywordPopUp : MonoBehaviour
    {
        [SerializeField]
        private List<RectTransform> _groupTransforms;
        [SerializeField]
        private List<RectTransform> _items;


        [SerializeField]
        private RectTransform _rootTransform;
        [SerializeField]
        private RectTransform _groupTemplate;
        [SerializeField]
        private RectTransform _itemTemplate;
        [SerializeField]
        private float _maxGroupHeight;

        /// <summary>
        /// descs must have at least as many elements as titles; if it is shorter, indexing inside
        /// the callback throws.
        /// </summary>
        public void update(string[] titles, string[] descs)
        {
            int count = titles.Length;
            BJSYGameCore.UI.UIHelper.updateList(_rootTransform, _itemTemplate, _items, count, (i, rect) =>
            {
                rect.GetComponent<KeywordPopUpItem>().update(titles[i], descs[i]);
            });
            // The layout is rebuilt immediately so that the sizeDelta values read below reflect
            // the new text rather than the previous layout.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_rootTransform);

            // 重排版
            var groups = new List<RectTransform[]>();
            var group = new List<RectTransform>();
            float height = 0;
            // An item is added before the limit check, so a group ends with the item that pushes
            // it over. With a limit of 100 and heights 40, 40, 40, 30, the first group totals 120
            // and the next starts with 30.
            foreach (var item in _items)
            {
                height += item.sizeDelta.y;
                group.Add(item);
                if (height > _maxGroupHeight)
                {
                    height = 0;
                    groups.Add(group.ToArray());
                    group.Clear();
                }
            }
            // The leftover group is added unconditionally; if the last item just closed a group,
            // this adds an empty one.
            groups.Add(group.ToArray());
            group.Clear();

            BJSYGameCore.UI.UIHelper.updateList(_rootTransform, _groupTemplate, _groupTransforms, groups.Count, (i, rect) =>
            {
                foreach (var item in groups[i])
                {
                    // Passing false for worldPositionStays keeps the item's local layout values,
                    // so the group's layout positions it.
                    item.SetParent(rect, false);
                }
            });
        }
    }
}
