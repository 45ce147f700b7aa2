/*
 * Holds the player's hand as an ordered list of hand items and fans them across its rect. Items
 * are stored through PileInsertHelper and snapped to their slot when inserted, then eased toward
 * their slots by updateHand, which the owner must call every frame. Each item's events are routed
 * to callbacks that add this list and forward to the public delegates; removeHand and clear unhook
 * them. Zooming in sets an animator flag and shows a blocker whose clicks are forwarded as
 * onBlockerClick.
 */
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable {
    public class HandList : MonoBehaviour {
        /// <summary>
        /// Overwritten in Awake with this object's transform as a RectTransform. If the transform
        /// is not one, it becomes null and layout falls back to a width of 10 and a pivot of 0.5.
        /// </summary>
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private Animator _animator;
        
        [SerializeField] private MeshButton _blocker;

        [SerializeField] private GameObject _handTemplate;
        [SerializeField] private Transform _handRoot;
        [SerializeField] private List<HandItem> _hands;
        
        /// <summary>
        /// Caps the spacing between neighbouring cards. The same value is also subtracted from the
        /// rect width before that width is shared out between the gaps.
        /// </summary>
        [SerializeField] private float _maxHandWidth = 4.0f;
        /// <summary>
        /// Each later card sits this much higher on local y than the one before it.
        /// </summary>
        [SerializeField] private float _cardThickness = 0.1f;
        /// <summary>
        /// Multiplier on the easing step in alignHands; larger values close the gap faster.
        /// </summary>
        [SerializeField] private float _alignSpeed = 20.0f;

        [SerializeField] private bool _isZoomIn;
        /// <summary>
        /// Passed to PileInsertHelper together with _hands on every insert and remove; clear
        /// empties both.
        /// </summary>
        private List<int> _emptyPositions = new List<int>();

        public bool isZoomIn => _isZoomIn;
        
        public int count => _hands.Count;

        public HandItem this[int index] => _hands[index];

        public Action<HandList> onBlockerClick;
        public Action<HandItem, HandList, PointerEventData> onHandItemClick;
        public Action<HandItem, HandList, PointerEventData> onHandItemBeginDrag;
        public Action<HandItem, HandList, PointerEventData> onHandItemDrag;
        public Action<HandItem, HandList, PointerEventData> onHandItemEndDrag;
        public Action<HandItem, HandList, PointerEventData> onHandItemPointerEnter;
        public Action<HandItem, HandList, PointerEventData> onHandItemPointerExit;
        


        /// <summary>
        /// position must be in this transform's local space, because Rect.Contains tests only x and
        /// y against the local rect. Returns false when the transform is not a RectTransform.
        /// </summary>
        public bool containsPosition(Vector3 position) {
            if (transform is RectTransform rectTransform) {
                return rectTransform.rect.Contains(position);
            }

            return false;
        }

        /// <summary>
        /// Sets the state flag and the animator, and shows the blocker whose clicks arrive as
        /// onBlockerClick; zoomOut reverses all three.
        /// </summary>
        public void zoomIn() {
            _isZoomIn = true;
            _animator.SetBool("IsExpanded", true);
            _blocker.gameObject.SetActive(true);
        }

        public void zoomOut() {
            _isZoomIn = false;
            _animator.SetBool("IsExpanded", false);
            _blocker.gameObject.SetActive(false);
        }

        public void updateHand(float deltaTime) {
            alignHands(deltaTime);
        }

        /// <summary>
        /// Clones must be activated here because Awake deactivates the template.
        /// </summary>
        public HandItem insertHand(int position) {
            var hand = GameObject.Instantiate(_handTemplate, _handRoot).GetComponent<HandItem>();
            hand.gameObject.SetActive(true);

            return insertHand(position, hand);
        }

        /// <summary>
        /// Hooks the item's events, stores it and points it back at this list. It then snaps the
        /// item to its slot for the new count, while the other cards glide to their new slots on
        /// later updateHand calls. Returns the same item it was given.
        /// </summary>
        public HandItem insertHand(int position, HandItem hand) {
            hand.onClick += onHandItemClickCallback;
            hand.onBeginDrag += onHandItemBeginDragCallback;
            hand.onDrag += onHandItemDragCallback;
            hand.onEndDrag += onHandItemEndDragCallback;
            hand.onPointerEnter += onHandItemPointerEnterCallback;
            hand.onPointerExit += onHandItemPointerExitCallback;

            PileInsertHelper.insertItem(_hands, _emptyPositions, position, hand);

            hand.handList = this;
            hand.transform.SetParent(_handRoot, false);

            var targetPos = getHandTargetLocalPosition(position, _hands.Count);
            hand.transform.localPosition = targetPos;

            return hand;
        }

        public HandItem addHand() {
            return insertHand(_hands.Count);
        }

        public bool contains(HandItem item) {
            return _hands.Contains(item);
        }

        /// <summary>
        /// With destroy false, the item is unhooked and detached from this list but stays under
        /// _handRoot until the caller moves it.
        /// </summary>
        public bool removeHand(HandItem hand, bool destroy = true) {
            if (PileInsertHelper.removeItem(_hands, _emptyPositions, hand)) {
                hand.onClick -= onHandItemClickCallback;
                hand.onBeginDrag -= onHandItemBeginDragCallback;
                hand.onDrag -= onHandItemDragCallback;
                hand.onEndDrag -= onHandItemEndDragCallback;
                hand.onPointerEnter -= onHandItemPointerEnterCallback;
                hand.onPointerExit -= onHandItemPointerExitCallback;

                hand.handList = null;

                if (destroy) {
                    hand.destroy();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Always destroys every item, unlike removeHand's optional destroy.
        /// </summary>
        public void clear() {
            foreach (var hand in _hands) {
                hand.onClick -= onHandItemClickCallback;
                hand.onBeginDrag -= onHandItemBeginDragCallback;
                hand.onDrag -= onHandItemDragCallback;
                hand.onEndDrag -= onHandItemEndDragCallback;
                hand.onPointerEnter -= onHandItemPointerEnterCallback;
                hand.onPointerExit -= onHandItemPointerExitCallback;

                hand.handList = null;
                hand.destroy();
            }

            _hands.Clear();
            _emptyPositions.Clear();
        }

        /// <summary>
        /// Converts the local slot position for the current hand size into world space through
        /// _handRoot.
        /// </summary>
        public Vector3 getHandTargetPosition(int index) {
            var localPos = getHandTargetLocalPosition(index, _hands.Count);
            return _handRoot.TransformPoint(localPos);
        }

        public int indexOf(HandItem hand) {
            return _hands.IndexOf(hand);
        }

        /// <summary>
        /// Deactivating the template here is why insertHand activates each clone.
        /// </summary>
        private void Awake() {
            _rectTransform = transform as RectTransform;
            _blocker.onClick += onBlockerClickCallback;
            _handTemplate.SetActive(false);
        }

        private void onBlockerClickCallback() {
            onBlockerClick?.Invoke(this);
        }

        private void onHandItemClickCallback(HandItem hand, PointerEventData pointer) {
            onHandItemClick?.Invoke(hand, this, pointer);
        }

        private void onHandItemBeginDragCallback(HandItem hand, PointerEventData pointer) {
            onHandItemBeginDrag?.Invoke(hand, this, pointer);
        }

        private void onHandItemDragCallback(HandItem hand, PointerEventData pointer) {
            onHandItemDrag?.Invoke(hand, this, pointer);
        }

        private void onHandItemEndDragCallback(HandItem hand, PointerEventData pointer) {
            onHandItemEndDrag?.Invoke(hand, this, pointer);
        }

        private void onHandItemPointerEnterCallback(HandItem hand, PointerEventData pointer) {
            onHandItemPointerEnter?.Invoke(hand, this, pointer);
        }

        private void onHandItemPointerExitCallback(HandItem hand, PointerEventData pointer) {
            onHandItemPointerExit?.Invoke(hand, this, pointer);
        }

        /// <summary>
        /// Items with ignoreAlign are left where they are but keep their slot index, so the other
        /// cards do not close the gap around them.
        /// </summary>
        private void alignHands(float deltaTime) {
            var count = _hands.Count;
            for (var i = 0; i < _hands.Count; i++) {
                var hand = _hands[i];
                if (hand.ignoreAlign) {
                    continue;
                }

                var targetPos = getHandTargetLocalPosition(i, count);
                var magnitude = (targetPos - hand.transform.localPosition).magnitude;
                // Keeps hierarchy order under _handRoot matching list order for every aligned
                // item.
                hand.transform.SetSiblingIndex(i);
                // The step is distance × deltaTime × _alignSpeed, so with the default of 20 about
                // a third of the gap closes per frame at 60 fps. With a deltaTime of 0.05 or more,
                // MoveTowards lands exactly on the target.
                hand.transform.localPosition =
                    Vector3.MoveTowards(hand.transform.localPosition, targetPos, magnitude * deltaTime * _alignSpeed);
            }
        }

        /// <summary>
        /// Example: width 10, _maxHandWidth 4, count 4, pivot 0.5. The spacing is min((10 - 4) / 3,
        /// 4) = 2, the total width is 6, and the slots come out at x = 3, 1, -1 and -3, with
        /// position 0 on the positive side. With one card the division is by zero, and when the
        /// width exceeds _maxHandWidth the spacing resolves to _maxHandWidth, so the card lands at
        /// the pivot offset.
        /// </summary>
        private Vector3 getHandTargetLocalPosition(int position, int count) {
            var width = _rectTransform?.rect.width ?? 10f;
            var center = _rectTransform?.pivot.x ?? 0.5f;

            var spacing = Mathf.Min((width - _maxHandWidth) / (count - 1), _maxHandWidth);
            var totalWidth = spacing * (count - 1);
            // The offset is width × (pivot.x − 0.5), which is zero for a centred pivot.
            var x = width * (center - 0.5f) + totalWidth * 0.5f - (position * spacing);
            return new Vector3(x, position * _cardThickness, 0);
        }
    }
}
