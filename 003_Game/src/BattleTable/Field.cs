/*
 * Lays out a row of servant units on the board and eases them toward evenly spaced slots each
 * frame. Servants, temporary placeholders and an optional preview slot share one row. getItemCount
 * sizes the row from all of them, and alignServants walks the servant list, placing any
 * placeholders and the preview for an index just before the servant at that index. Inserted
 * servants have their pointer and drag events routed into the field's callbacks, which add the
 * field itself; removeServant and clear unhook them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable {
    public class Field : MonoBehaviour, IEnumerable<Servant> {
        /// <summary>
        /// Row order and indexer order; kept in step with _emptyPositions by PileInsertHelper on
        /// every insert and remove.
        /// </summary>
        [SerializeField]
        private List<Servant> _servantList = new List<Servant>();
        
        /// <summary>
        /// Servants listed here stay in _servantList but alignServants neither moves them nor gives
        /// them a slot index. getItemCount still counts them when sizing the row.
        /// </summary>
        [SerializeField] private List<Servant> _ignoreAlignServants = new List<Servant>();

        [Header("Servants")]
        [SerializeField] private Transform _servantRoot;
        [SerializeField] private GameObject _servantTemplate;
        [SerializeField] private float _servantWidth = 1.7f;
        /// <summary>
        /// -1 means no preview slot. Any value of zero or more adds one slot to the count, and the
        /// preview is positioned only when the value is below the servant count, since
        /// alignServants loops over servant indices.
        /// </summary>
        [SerializeField] private int _previewPosition = -1;
        
        [Header("Preview")]
        [SerializeField] private Transform _previewPlaceHolder;
        
        [Header("Place Holders")]
        [SerializeField] private Transform _placeHolderRoot;
        [SerializeField] private GameObject _placeHolderTemplate;
        
        [SerializeField] private List<Transform> _placeHolders = new List<Transform>();
        /// <summary>
        /// Parallel to _placeHolders: entry j is the servant index that placeholder j is drawn
        /// before. Both lists are added to and removed from at the same index, so they must stay
        /// the same length.
        /// </summary>
        [SerializeField] private List<int> _placeHolderPositions = new List<int>();
        
        /// <summary>
        /// Passed to PileInsertHelper together with _servantList on every insert and remove; clear
        /// empties both.
        /// </summary>
        private List<int> _emptyPositions = new List<int>();

        /// <summary>
        /// The setter replaces the entry directly, without hooking events, reparenting or setting
        /// the servant's field.
        /// </summary>
        public Servant this[int i] {
            get => _servantList[i];
            set => _servantList[i] = value;
        }

        public Transform PreviewPlaceHolder => _previewPlaceHolder;
        public int Count => _servantList.Count;
        
        /// <summary>
        /// Public delegates rather than events, so any caller can assign or invoke them. Each
        /// receives the servant, this field and the pointer data.
        /// </summary>
        public Action<Servant, Field, PointerEventData> onServantClick;
        public Action<Servant, Field, PointerEventData> onServantPointerUp;
        public Action<Servant, Field, PointerEventData> onServantBeginDrag;
        public Action<Servant, Field, PointerEventData> onServantDrag;
        public Action<Servant, Field, PointerEventData> onServantEndDrag;
        public Action<Servant, Field, PointerEventData> onServantPointerEnter;
        public Action<Servant, Field, PointerEventData> onServantPointerExit;

        /// <summary>
        /// The field has no Update of its own, so the owner must call this every frame for servants
        /// to glide into place.
        /// </summary>
        public void updateField(float deltaTime) {
            alignServants(deltaTime);
        }

        /// <summary>
        /// Pass -1 to remove the preview slot; the other items shift toward their new slots on
        /// later updateField calls.
        /// </summary>
        public void setPreviewPosition(int position) {
            _previewPosition = position;
        }

        /// <summary>
        /// Snaps the new placeholder to its slot for the enlarged count, while existing items glide
        /// to their new slots on later updateField calls.
        /// </summary>
        public Transform addPlaceHolder(int position) {
            var placeHolder = GameObject.Instantiate(_placeHolderTemplate, _placeHolderRoot).transform;
            placeHolder.gameObject.SetActive(true);

            _placeHolders.Add(placeHolder);
            _placeHolderPositions.Add(position);

            var count = getItemCount();
            placeHolder.localPosition = getItemTargetPosition(position, count);

            return placeHolder;
        }

        /// <summary>
        /// Returns false and destroys nothing when the transform is not one of the registered
        /// placeholders.
        /// </summary>
        public bool removePlaceHolder(Transform transform) {
            var idx = _placeHolders.IndexOf(transform);
            if (idx >= 0) {
                _placeHolders.RemoveAt(idx);
                _placeHolderPositions.RemoveAt(idx);
                Destroy(transform.gameObject);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Duplicates are allowed. removeIgnoreAlignServant drops one entry per call, so a servant
        /// added twice stays ignored until it is removed twice.
        /// </summary>
        public void addIgnoreAlignServant(Servant servant) {
            _ignoreAlignServants.Add(servant);
        }

        public bool removeIgnoreAlignServant(Servant servant) {
            return _ignoreAlignServants.Remove(servant);
        }

        public void addServant(Servant servant) {
            insertServant(_servantList.Count, servant);
        }

        public Servant addServant() {
            return insertServant(_servantList.Count);
        }

        /// <summary>
        /// Hooks all seven servant events, stores the servant through PileInsertHelper, reparents
        /// it under _servantRoot and records this field on it. The false flag keeps its local
        /// position values, and nothing here moves it, so it glides from there on the next
        /// updateField.
        /// </summary>
        public void insertServant(int position, Servant servant) {
            servant.onClick += onServantClickCallback;
            servant.onPointerUp += onServantPointerUpCallback;
            servant.onBeginDrag += onServantBeginDragCallback;
            servant.onDrag += onServantDragCallback;
            servant.onEndDrag += onServantEndDragCallback;
            servant.onPointerEnter += onServantPointerEnterCallback;
            servant.onPointerExit += onServantPointerExitCallback;

            PileInsertHelper.insertItem(_servantList, _emptyPositions, position, servant);
            servant.transform.SetParent(_servantRoot, false);
            servant.field = this;
        }

        /// <summary>
        /// Instantiates the template with no parent and activates it. After insertion it snaps the
        /// clone straight to its slot for the new count.
        /// </summary>
        public Servant insertServant(int position) {
            var servant = GameObject.Instantiate(_servantTemplate).GetComponent<Servant>();
            servant.gameObject.SetActive(true);

            insertServant(position, servant);

            var count = getItemCount();
            servant.transform.localPosition = getItemTargetPosition(position, count);

            return servant;
        }

        /// <summary>
        /// When the servant is not found, nothing is unhooked and false is returned. With destroy
        /// false the servant is detached from the field but keeps its current parent.
        /// </summary>
        public bool removeServant(Servant servant, bool destroy = true) {
            if (PileInsertHelper.removeItem(_servantList, _emptyPositions, servant)) {
                servant.onClick -= onServantClickCallback;
                servant.onPointerUp -= onServantPointerUpCallback;
                servant.onBeginDrag -= onServantBeginDragCallback;
                servant.onDrag -= onServantDragCallback;
                servant.onEndDrag -= onServantEndDragCallback;
                servant.onPointerEnter -= onServantPointerEnterCallback;
                servant.onPointerExit -= onServantPointerExitCallback;

                servant.field = null;

                if (destroy) {
                    servant.destroy();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike removeServant, this always destroys every servant. It also resets the ignore
        /// list, but leaves the placeholders and the preview position as they are.
        /// </summary>
        public void clear() {
            foreach (var servant in _servantList) {
                servant.onClick -= onServantClickCallback;
                servant.onPointerUp -= onServantPointerUpCallback;
                servant.onBeginDrag -= onServantBeginDragCallback;
                servant.onDrag -= onServantDragCallback;
                servant.onEndDrag -= onServantEndDragCallback;
                servant.onPointerEnter -= onServantPointerEnterCallback;
                servant.onPointerExit -= onServantPointerExitCallback;

                servant.field = null;
                servant.destroy();
            }
            _ignoreAlignServants.Clear();
            _servantList.Clear();
            _emptyPositions.Clear();
        }

        /// <summary>
        /// Each of these callbacks forwards a servant event, adding this field as the middle
        /// argument.
        /// </summary>
        private void onServantClickCallback(Servant servant, PointerEventData eventData) {
            onServantClick?.Invoke(servant, this, eventData);
        }

        private void onServantPointerUpCallback(Servant servant, PointerEventData eventData) {
            onServantPointerUp?.Invoke(servant, this, eventData);
        }

        private void onServantBeginDragCallback(Servant servant, PointerEventData eventData) {
            onServantBeginDrag?.Invoke(servant, this, eventData);
        }

        private void onServantDragCallback(Servant servant, PointerEventData eventData) {
            onServantDrag?.Invoke(servant, this, eventData);
        }

        private void onServantEndDragCallback(Servant servant, PointerEventData eventData) {
            onServantEndDrag?.Invoke(servant, this, eventData);
        }

        private void onServantPointerEnterCallback(Servant servant, PointerEventData eventData) {
            onServantPointerEnter?.Invoke(servant, this, eventData);
        }

        private void onServantPointerExitCallback(Servant servant, PointerEventData eventData) {
            onServantPointerExit?.Invoke(servant, this, eventData);
        }

        public IEnumerator<Servant> GetEnumerator() {
            return _servantList.GetEnumerator();
        }

        // Explicit interface implementation for non-generic interface
        IEnumerator IEnumerable.GetEnumerator() {
            return _servantList.GetEnumerator(); // Delegation
        }

        /// <summary>
        /// slot is the visual slot and advances only when something is placed. Example: servants A, B
        /// and C, one placeholder at 1, preview at 2, none ignored. The count is 5, and the slots
        /// come out as A = 0, placeholder = 1, B = 2, preview = 3, C = 4.
        /// </summary>
        private void alignServants(float deltaTime) {
            var count = getItemCount();
            var slot = 0;

            for (var i = 0; i < _servantList.Count; i++) {
                for (var j = 0; j < _placeHolders.Count; j++) {
                    if (_placeHolderPositions[j] == i) {
                        var placeHolder = _placeHolders[j];
                        updateItemTransform(placeHolder, slot, count, deltaTime);
                        slot++;
                    }
                }

                if (i == _previewPosition) {
                    updateItemTransform(_previewPlaceHolder, slot, count, deltaTime);
                    slot++;
                }

                var servant = _servantList[i];
                if (!_ignoreAlignServants.Contains(servant)) {
                    updateItemTransform(servant.transform, slot, count, deltaTime);
                    slot++;
                }
            }
        }

        /// <summary>
        /// The step is distance × deltaTime × 10, so about a sixth of the gap closes per frame at
        /// 60 fps, easing out near the target. With a deltaTime of 0.1 or more, MoveTowards lands
        /// exactly on the target.
        /// </summary>
        private void updateItemTransform(Transform itemTransform, int index, int count, float deltaTime) {
            var targetPos = getItemTargetPosition(index, count);
            var magnitude = (targetPos - itemTransform.localPosition).magnitude;
            itemTransform.localPosition =
                Vector3.MoveTowards(itemTransform.localPosition, targetPos, magnitude * deltaTime * 10.0f);
        }

        /// <summary>
        /// Counts every servant, ignored ones included, plus all placeholders and one preview slot
        /// when the preview position is zero or more.
        /// </summary>
        private int getItemCount() {
            var showPreview = _previewPosition >= 0;
            return _servantList.Count + _placeHolders.Count + (showPreview ? 1 : 0);
        }

        /// <summary>
        /// Centres count slots of width _servantWidth on the local origin, with Vector3.left
        /// flipping the sign so that slot 0 is on the positive x side. Example: with count 3 and
        /// width 1.7, the slots are at x = 1.7, 0 and -1.7.
        /// </summary>
        private Vector3 getItemTargetPosition(int position, int count) {
            var halfOffset = -(count * _servantWidth - _servantWidth) * 0.5f;
            var offset = halfOffset + position * _servantWidth;
            return Vector3.left * offset;
        }
    }
}
