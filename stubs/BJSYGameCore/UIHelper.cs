// Stand-in for the BJSYGameCore library (not served by any registry): keeps a list of user
// interface items made from a template at a given count.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BJSYGameCore.UI
{
    public static class UIHelper
    {
        /// <summary>
        /// Makes copies of the template under the root until the list has the count of items, shows the first count
        /// items and hides the rest, and hands each shown item with its index to the update.
        /// </summary>
        public static void updateList<T>(Transform root, T template, List<T> items, int count, Action<int, T> update) where T : Component
        {
            while (items.Count < count)
                items.Add(UnityEngine.Object.Instantiate(template, root));
            for (int i = 0; i < items.Count; i++)
            {
                items[i].gameObject.SetActive(i < count);
                if (i < count)
                    update(i, items[i]);
            }
        }
    }
}
