/*
 * Displays a hero on the battle board. Number setters write into text fields: attack and armor are
 * clamped at zero, but life is not. Highlight, attack display, shackle and armor display are
 * Animator booleans, while stealth, seal and shield switch effect objects on and off directly.
 * Unity's event system calls the explicit pointer and drag handlers, which only re-raise each
 * gesture as a public event carrying this instance, so a subscribing controller decides what it
 * means. The class has no Update of its own: the owner must call updateMaster every frame for the
 * head slots to advance, and reset returns position, scale, healing image and head slots to a
 * neutral state.
 */
using System;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable
{
    public class Master : TableCharacter, IPointerClickHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        #region Ctrl Events

        public event Action<Master, PointerEventData> onClick;
        public event Action<Master, PointerEventData> onBeginDrag;
        public event Action<Master, PointerEventData> onDrag;
        public event Action<Master, PointerEventData> onEndDrag;
        public event Action<Master, PointerEventData> onPointerUp;

        #endregion

        [SerializeField]
        private GameObject _armorObj;
        [SerializeField]
        private TMPro.TextMeshPro _armorText;
        [SerializeField]
        private HeadSlots _headSlots;
        [SerializeField]
        private PropertyNumber _attackText;
        [SerializeField]
        private PropertyNumber _lifeText;
        [SerializeField]
        private GameObject _stealthEffect; // Stealth
        [SerializeField]
        private GameObject _shackleEffect; // Shackle
        [SerializeField]
        private GameObject _sealEffect; // Seal
        [SerializeField]
        private GameObject _shieldEffect; // Shield  
        [SerializeField]
        private TMPro.TextMeshPro _damageText;
        [SerializeField]
        private TMPro.TextMeshPro _healText;
        [SerializeField]
        private GameObject _healingImageObj;
        [SerializeField]
        private MeshRenderer _imageRenderer;

        private MaterialPropertyBlock _propertyBlock;

        public PropertyNumber attackNumber { get { return _attackText; } }
        public PropertyNumber lifeNumber { get { return _lifeText; } }
        public HeadSlots HeadSlots { get { return _headSlots; } }
        /// <summary>
        /// Created on first use and then reused, so each sprite change passes the same block
        /// instead of allocating a new one.
        /// </summary>
        private MaterialPropertyBlock propertyBlock
        {
            get
            {
                if (_propertyBlock == null)
                {
                    _propertyBlock = new MaterialPropertyBlock();
                }
                return _propertyBlock;
            }
        }

        public void updateMaster(float deltaTime)
        {
            HeadSlots.updateHead(deltaTime);
        }
        /// <summary>
        /// Green and yellow are exclusive: (true, false) sets only green, (true, true) sets only
        /// yellow, and highlight false clears both whatever yellow is. The single &amp; on bools
        /// evaluates both sides but gives the same result as &amp;&amp;.
        /// </summary>
        public void setHighlight(bool highlight, bool yellow = false)
        {
            _animator.SetBool("HighLightGreen", highlight && !yellow);
            _animator.SetBool("HighLightYellow", highlight & yellow);
        }
        public void setAttackDisplay(bool display)
        {
            _animator.SetBool("ShowAttack", display);
        }
        public void setShackle(bool enabled) // Shackle
        {
            _animator.SetBool("isShackle", enabled);
        }
        public void setArmorDisplay(bool showArmor)
        {
            _animator.SetBool("hasArmor", showArmor);
        }
        public void setArmor(int value)
        {
            // Negative input is shown as 0, so -3 displays "0".
            value = Mathf.Max(value, 0);
            _armorText.text = value.ToString();
        }
        public void setAttack(int value)
        {
            value = Mathf.Max(value, 0);
            _attackText.text = value.ToString();
        }
        public void setAttackColor(PropertyNumberColor color)
        {
            _attackText.setTextColor(color);
        }
        /// <summary>
        /// Life is not clamped, unlike attack and armor, so -2 displays "-2".
        /// </summary>
        public void setLife(int value)
        {
            _lifeText.text = value.ToString();
        }
        public void setLifeColor(PropertyNumberColor color)
        {
            _lifeText.setTextColor(color);
        }
        /// <summary>
        /// The ?. lets a hero prefab without this effect object ignore the call.
        /// </summary>
        public void setStealth(bool enabled) // Stealth
        {
            _stealthEffect?.SetActive(enabled);
        }
        public void setSealed(bool enabled) // Seal
        {
            _sealEffect?.SetActive(enabled);
        }

        public void setShield(bool enabled) // shield
        {
            _shieldEffect?.SetActive(enabled);
        }
        /// <summary>
        /// The text is written before onDamage.invokeBeforeAnim runs, so whatever that call starts
        /// already sees the new number; damage 5 shows "-5".
        /// </summary>
        public void showDamageText(int damage)
        {
            _damageText.text = $"-{damage}";
            onDamage.invokeBeforeAnim();
        }
        public void showHealText(int heal)
        {
            _healText.text = $"+{heal}";
            onHeal.invokeBeforeAnim();
        }
        public void setImageSprite(Sprite sprite)
        {
            MeshRendererHelper.setTableImageSprite(_imageRenderer, sprite, propertyBlock);
        }
        /// <summary>
        /// The lerp timer is zeroed as well as disabled, so no earlier progress is carried into its
        /// next use.
        /// </summary>
        public void reset()
        {
            _positionLerp._time = 0f;
            _positionLerp.enabled = false;
            transform.localScale = new Vector3(1f, 1f, 1f);
            _healingImageObj.SetActive(false);
            HeadSlots.clear();
        }

        /// <summary>
        /// Each handler forwards to its matching event; with no subscribers the ?. makes the input
        /// a no-op.
        /// </summary>
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            onClick?.Invoke(this, eventData);
        }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            onPointerUp?.Invoke(this, eventData);
        }

        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            onBeginDrag?.Invoke(this, eventData);
        }
        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            onDrag?.Invoke(this, eventData);
        }
        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            onEndDrag?.Invoke(this, eventData);
        }
    }
}
