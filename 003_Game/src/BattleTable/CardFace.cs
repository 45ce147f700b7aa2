/*
 * Base component for a card's visible face on the table. It toggles the whole face object, exposes
 * the cost, name and description displays for callers to fill, and sets the card image by passing
 * the sprite along with a property block it reuses.
 */
using TMPro;
using UnityEngine;

namespace Game.BattleTable {
    public class CardFace : MonoBehaviour {
        [SerializeField] private PropertyNumber _costNumber;
        [SerializeField] private TextMeshPro _nameText;
        [SerializeField] private TextMeshPro _descText;
        [SerializeField] private MeshRenderer _image;

        private MaterialPropertyBlock _propertyBlock;

        public void setVisible(bool visible) {
            gameObject.SetActive(visible);
        }

        public void setImage(Sprite sprite) {
            _image.setTableImageSprite(sprite, propertyBlock);
        }

        public PropertyNumber costPropNumber => _costNumber;
        public TextMeshPro nameText => _nameText;
        public TextMeshPro descText => _descText;

        /// <summary>
        /// Created on first access and kept afterwards, so every setImage call passes the same
        /// block.
        /// </summary>
        private MaterialPropertyBlock propertyBlock {
            get {
                if (_propertyBlock == null) {
                    _propertyBlock = new MaterialPropertyBlock();
                }

                return _propertyBlock;
            }
        }
    }
}
