/*
 * Turns pointer click, enter and exit on the deck object into C# events that carry the deck and
 * the pointer data. It also exposes a hover anchor transform and a configured card height for
 * callers.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable {
    public class Deck : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {
        [SerializeField] private Transform _hoverTransform;

        [SerializeField] private float _cardHeight = 3f;
        
        public Transform HoverTransform => _hoverTransform;

        public event Action<Deck, PointerEventData> onClick;
        public event Action<Deck, PointerEventData> onPointerEnter;
        public event Action<Deck, PointerEventData> onPointerExit;

        public float getCardHeight() {
            return _cardHeight;
        }

        /// <summary>
        /// Implemented explicitly, so these handlers are reached only through the EventSystems
        /// interfaces; code that wants to react subscribes to the public events instead.
        /// </summary>
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
            onPointerEnter?.Invoke(this, eventData);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
            onPointerExit?.Invoke(this, eventData);
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            onClick?.Invoke(this, eventData);
        }
    }
}
