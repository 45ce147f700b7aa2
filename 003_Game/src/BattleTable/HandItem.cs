/*
 * Wraps a table card as an entry in the hand. In Awake it subscribes to the card's click, drag and
 * pointer events, which must therefore already be assigned, and re-raises them as its own events
 * carrying this item. It drives hover and spell-ready animator flags and stores a played flag that
 * it also hands to the card. ignoreAlign, isMoving and handList are plain properties set from
 * outside; HandList writes handList and reads ignoreAlign.
 */
using System;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable {
    public class HandItem : TableUnit {
        [SerializeField] private bool _isDraggable = true;
        [SerializeField] private TableCard _card;
        
        private bool _isPlayed;

        public TableCard card => _card;
        public bool isDraggable {
            get => _isDraggable;
            set => _isDraggable = value;
        }
        public bool ignoreAlign { get; set; }
        public bool isMoving { get; set; }
        public HandList handList { get; set; }

        public event Action<HandItem, PointerEventData> onClick;
        public event Action<HandItem, PointerEventData> onBeginDrag;
        public event Action<HandItem, PointerEventData> onDrag;
        public event Action<HandItem, PointerEventData> onEndDrag;
        public event Action<HandItem, PointerEventData> onPointerEnter;
        public event Action<HandItem, PointerEventData> onPointerExit;

        public SimpleAnim onSetDefine;

        public SimpleAnim onLinearDrawStart;
        public SimpleAnim onLinearDraw;

        public SimpleAnim onSelfDrawStart;
        public SimpleAnim onSelfDraw;
        
        public SimpleAnim onCreatedStart;
        public SimpleAnim onCreated;

        public SimpleAnim onEnemyUse;
        public SimpleAnim onSelfUse;

        public SimpleAnim onDiscard;

        /// <summary>
        /// Exactly one of Show and EnemyShow is set true, chosen by enemy; stopHovered clears both.
        /// </summary>
        public void startHovered(bool enemy) {
            _animator.SetBool("Show", !enemy);
            _animator.SetBool("EnemyShow", enemy);
        }

        public void stopHovered() {
            _animator.SetBool("Show", false);
            _animator.SetBool("EnemyShow", false);
        }

        /// <summary>
        /// isPlayed reads this flag back; the card receives the same value through
        /// setIgnoreRaycast.
        /// </summary>
        public void setPlayed(bool played) {
            _isPlayed = played;
            card.setIgnoreRaycast(played);
        }

        public bool isPlayed() {
            return _isPlayed;
        }

        public void setSpellReady(bool ready) {
            _animator.SetBool("SpellReady", ready);
        }

        /// <summary>
        /// The unit's height is taken from its card.
        /// </summary>
        public override float getHeight() {
            return card.height;
        }

        /// <summary>
        /// Card events are hooked once here, and the forwarding handlers below swap the card
        /// argument for this hand item.
        /// </summary>
        private void Awake() {
            card.onClick += OnPointerClickCallback;
            card.onBeginDrag += OnBeginDragCallback;
            card.onDrag += OnDragCallback;
            card.onEndDrag += OnEndDragCallback;
            card.onPointerEnter += OnPointerEnterCallback;
            card.onPointerExit += OnPointerExitCallback;
        }

        private void OnPointerClickCallback(TableCard card, PointerEventData eventData) {
            onClick?.Invoke(this, eventData);
        }

        private void OnBeginDragCallback(TableCard card, PointerEventData eventData) {
            onBeginDrag?.Invoke(this, eventData);
        }

        private void OnDragCallback(TableCard card, PointerEventData eventData) {
            onDrag?.Invoke(this, eventData);
        }

        private void OnEndDragCallback(TableCard card, PointerEventData eventData) {
            onEndDrag?.Invoke(this, eventData);
        }

        private void OnPointerEnterCallback(TableCard card, PointerEventData eventData) {
            onPointerEnter?.Invoke(this, eventData);
        }

        private void OnPointerExitCallback(TableCard card, PointerEventData eventData) {
            onPointerExit?.Invoke(this, eventData);
        }
    }
}
