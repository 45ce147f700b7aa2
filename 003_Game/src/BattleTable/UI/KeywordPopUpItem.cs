/*
 * Holds one keyword tooltip entry: update writes the given title and description into its two
 * TextMeshPro UI fields, replacing what they showed.
 */
using TMPro;
using TouhouCardEngine;
using UI;
using UnityEngine;

namespace Game.BattleTable.UI
{
    public class KeywordPopUpItem : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _title;
        [SerializeField]
        private TextMeshProUGUI _desc;

        public void update(string title, string desc)
        {
            _title.text = title;
            _desc.text = desc;
        }
    }
}
