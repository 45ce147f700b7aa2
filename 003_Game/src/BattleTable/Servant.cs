/*
 * Displays a minion on the board. Almost every status, including taunt, stealth, shackle, seal,
 * shield, last words, life drain, lethal, hidden and dead, is an Animator boolean, so the animator
 * controller decides which icons and effects appear. Damage and heal reactions are Animator
 * triggers, while the floating numbers are written into text and then handed to the inherited
 * onDamage or onHeal hook. Attack is clamped at zero but life is not. Every pointer, hover and
 * drag callback from Unity's event system is re-raised as a public event with this instance and
 * the pointer data, so subscribers decide what a gesture means.
 */
using System;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityUtility;

namespace Game.BattleTable
{
    public class Servant : TableCharacter, IPointerClickHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public SimpleAnim onSummon;
        public SimpleAnim onSilenceTrue;
        public SimpleAnim onSilenceFalse;

        public Field field { get; set; }
        public PropertyNumber attackNumber { get { return _attackText; } }
        public PropertyNumber lifeNumber { get { return _lifeText; } }


        #region Ctrl Events

        public event Action<Servant, PointerEventData> onClick;
        public event Action<Servant, PointerEventData> onPointerUp;
        public event Action<Servant, PointerEventData> onBeginDrag;
        public event Action<Servant, PointerEventData> onDrag;
        public event Action<Servant, PointerEventData> onEndDrag;
        public event Action<Servant, PointerEventData> onPointerEnter;
        public event Action<Servant, PointerEventData> onPointerExit;

        #endregion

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
        private GameObject _lastwordsIcon; // LastWords，遗言
        [SerializeField]
        private GameObject _lifeDrainIcon; // LifeDrain，吸血
        [SerializeField]
        private GameObject _lethalIcon; // Lethal，必死
        [SerializeField]
        private TMPro.TextMeshPro _damageText;
        [SerializeField]
        private TMPro.TextMeshPro _healText;
        [SerializeField]
        private MeshRenderer _servantImage;

        private MaterialPropertyBlock _propertyBlock;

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

        /// <summary>
        /// Uses the same exclusive green and yellow logic as the hero, but with the parameter names
        /// HightLight_G and HightLight_Y. The minion's animator must define these names, or Unity
        /// logs a warning and ignores the call.
        /// </summary>
        public void setHighlight(bool highlight, bool yellow = false)
        {
            _animator.SetBool("HightLight_G", highlight && !yellow);
            _animator.SetBool("HightLight_Y", highlight & yellow);
        }
        /// <summary>
        /// Clamped at zero like the hero's attack, so -1 shows "0"; setLife below is not clamped.
        /// </summary>
        public void setAttack(int value)
        {
            value = Mathf.Max(value, 0);
            _attackText.text = value.ToString();
        }
        public void setHidden(bool value)
        {
            _animator.SetBool("Hidden", value);
        }
        public void setLife(int value)
        {
            _lifeText.text = value.ToString();
        }
        public void setTaunt(bool enabled)
        {
            _animator.SetBool("isTaunt", enabled);
        }
        /// <summary>
        /// Unlike the hero, which toggles effect objects directly, these four statuses only set
        /// Animator booleans. Whatever shows them must respond to isStealth, isShackle, isSeal and
        /// isShield.
        /// </summary>
        public void setStealth(bool enabled) // Stealth
        {
            _animator.SetBool("isStealth", enabled);
        }
        public void setShackle(bool enabled) // Shackle
        {
            _animator.SetBool("isShackle", enabled);
        }
        public void setSealed(bool enabled) // Seal
        {
            _animator.SetBool("isSeal", enabled);
        }
        public void setShield(bool enabled) // Shield
        {
            _animator.SetBool("isShield", enabled);
        }
        /// <summary>
        /// The parameter names differ from the method names: last words maps to isDyingWish and
        /// life drain maps to isLifeSteal.
        /// </summary>
        public void setLastword(bool enabled) //LastWords
        {
            _animator.SetBool("isDyingWish", enabled);
        }
        public void setLifeDrain(bool enabled) // LifeDrain
        {
            _animator.SetBool("isLifeSteal", enabled);
        }
        public void setLethal(bool enabled) // Lethal
        {
            _animator.SetBool("isLethal", enabled);
        }
        /// <summary>
        /// A trigger stays set until a transition consumes it, so calling this twice before the
        /// animator reacts yields one Damaged reaction, not two.
        /// </summary>
        public void triggerDamaged()
        {
            _animator.SetTrigger("Damaged");
        }
        public void triggerHealed()
        {
            _animator.SetTrigger("Healed");
        }
        /// <summary>
        /// A persistent boolean, not a trigger: it stays true until setDead(false) is called.
        /// </summary>
        public void setDead(bool dead)
        {
            _animator.SetBool("isDead", dead);
        }
        public void showDamageText(int damage)
        {
            // The text is set first so whatever onDamage.invokeBeforeAnim starts already sees it;
            // damage 3 shows "-3".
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
            MeshRendererHelper.setTableImageSprite(_servantImage, sprite, propertyBlock);
        }

        /// <summary>
        /// Each explicit handler forwards to its matching event with this instance; an event with
        /// no subscribers makes the input a no-op.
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
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            onPointerEnter?.Invoke(this, eventData);
        }
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            onPointerExit?.Invoke(this, eventData);
        }
    }
}
