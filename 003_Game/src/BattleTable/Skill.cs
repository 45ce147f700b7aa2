/*
 * Shows a hero power button. The highlight is a child object toggled directly, usability and open
 * state go through Animator booleans, and the cost shows a non-negative number whose whole object
 * can be hidden. Click, drag and hover callbacks from Unity's event system are forwarded as events
 * with this instance and the pointer data. The sprite is applied through a property block created
 * on first use and reused afterwards.
 */
using System;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable
{
    public class Skill : TableUnit, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public SimpleAnim onSetDefine;

        public PropertyNumber costNumber { get { return _costText; } }
        #region Ctrl Events

        public event Action<Skill, PointerEventData> onClick;
        public event Action<Skill, PointerEventData> onBeginDrag;
        public event Action<Skill, PointerEventData> onDrag;
        public event Action<Skill, PointerEventData> onEndDrag;
        public event Action<Skill, PointerEventData> onPointerEnter;
        public event Action<Skill, PointerEventData> onPointerExit;
        public event Action<Skill, PointerEventData> onPointerMove;

        #endregion

        [SerializeField]
        private GameObject _highlightObj;
        [SerializeField]
        private GameObject _openRoot;
        [SerializeField]
        private GameObject _closedRoot;
        [SerializeField]
        private PropertyNumber _costText;
        [SerializeField]
        private MeshRenderer _imageRenderer;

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
        /// Unlike the hero and minion, there is a single on/off highlight with no yellow variant,
        /// and it is toggled on an object rather than through the animator.
        /// </summary>
        public void setHighlight(bool highlight)
        {
            _highlightObj.SetActive(highlight);
        }
        public void setCost(int value)
        {
            // Negative costs display as 0, so -1 shows "0".
            value = Mathf.Max(value, 0);
            _costText.text = value.ToString();
        }
        public void setCostVisible(bool value)
        {
            // Deactivates the whole cost object; text set while it is hidden is kept and appears
            // when it is shown again.
            _costText.gameObject.SetActive(value);
        }
        public void setUsable(bool value)
        {
            _animator.SetBool("isCanUse", value);
        }
        public void setOpen(bool open)
        {
            _animator.SetBool("isOpen", open);
        }
        public void setImageSprite(Sprite sprite)
        {
            MeshRendererHelper.setTableImageSprite(_imageRenderer, sprite, propertyBlock);
        }

        /// <summary>
        /// Each handler forwards to its event. Only click, drag and hover are handled, because no
        /// pointer-up handler is implemented here.
        /// </summary>
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            onClick?.Invoke(this, eventData);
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
