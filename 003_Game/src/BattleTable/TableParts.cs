/*
 * The parts the battle table's cards and rows are made of: a card shown on the table with its
 * faces, a number that shows a property, a mover that eases a unit to its place, lists of card
 * items, the helper that keeps a row's items in their order, and the one that puts a sprite on
 * a table image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using TouhouCardEngine;
using TouhouHeartstone;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable
{
    /// <summary>
    /// A card shown on the table, with a face for each kind of card; its pointer and drag events are handed on with it.
    /// </summary>
    public class TableCard : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public event Action<TableCard, PointerEventData> onClick;
        public event Action<TableCard, PointerEventData> onBeginDrag;
        public event Action<TableCard, PointerEventData> onDrag;
        public event Action<TableCard, PointerEventData> onEndDrag;
        public event Action<TableCard, PointerEventData> onPointerEnter;
        public event Action<TableCard, PointerEventData> onPointerExit;
        [SerializeField]
        private ServantCardFace _servantFace;
        [SerializeField]
        private SpellCardFace _spellFace;
        [SerializeField]
        private ItemCardFace _itemFace;
        [SerializeField]
        private float _height = 1;
        public float height => _height;
        public ServantCardFace servantFace => _servantFace;
        public SpellCardFace spellFace => _spellFace;
        public ItemCardFace itemFace => _itemFace;
        /// <summary>
        /// A card that ignores the pointer gives no pointer events.
        /// </summary>
        public void setIgnoreRaycast(bool ignore) => ignoreRaycast = ignore;
        bool ignoreRaycast;
        public void OnPointerClick(PointerEventData eventData) => raise(onClick, eventData);
        public void OnBeginDrag(PointerEventData eventData) => raise(onBeginDrag, eventData);
        public void OnDrag(PointerEventData eventData) => raise(onDrag, eventData);
        public void OnEndDrag(PointerEventData eventData) => raise(onEndDrag, eventData);
        public void OnPointerEnter(PointerEventData eventData) => raise(onPointerEnter, eventData);
        public void OnPointerExit(PointerEventData eventData) => raise(onPointerExit, eventData);
        void raise(Action<TableCard, PointerEventData> handler, PointerEventData eventData)
        {
            if (!ignoreRaycast)
                handler?.Invoke(this, eventData);
        }
    }

    public static class TableHelper
    {
        /// <summary>
        /// Shows the define on the card's face for its kind: cost, name and description, and attack and life where it has them.
        /// </summary>
        public static Task setCardDefine(TableCard card, CardDefine define, CardSkinData skin, CardManager cardManager)
        {
            card.servantFace?.setVisible(define.type == DEFINE.SERVANT);
            card.spellFace?.setVisible(define.type == DEFINE.SPELL);
            card.itemFace?.setVisible(define.type == DEFINE.ITEM);
            CardFace face = define.type == DEFINE.SERVANT ? card.servantFace : define.type == DEFINE.ITEM ? card.itemFace : (CardFace)card.spellFace;
            if (face == null)
                return Task.CompletedTask;
            face.costPropNumber.text = define.getProp<int>(DEFINE.COST).ToString();
            face.nameText.text = skin?.nameKey;
            face.descText.text = skin?.descKey;
            if (face is ServantCardFace servantFace)
            {
                servantFace.attackPropNumber.text = define.getProp<int>(DEFINE.ATTACK).ToString();
                servantFace.lifePropNumber.text = define.getProp<int>(DEFINE.LIFE).ToString();
                servantFace.subnameText.text = skin?.subnameKey;
            }
            else if (face is ItemCardFace itemFace)
            {
                itemFace.attackPropNumber.text = define.getProp<int>(DEFINE.ATTACK).ToString();
                itemFace.lifePropNumber.text = define.getProp<int>(DEFINE.LIFE).ToString();
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Against its base value a property shows as it is, raised or lowered.
    /// </summary>
    public enum PropertyNumberColor
    {
        Normal,
        Increased,
        Decreased
    }

    /// <summary>
    /// A number on the table that shows a property, in the colour of how it stands against its base value.
    /// </summary>
    public class PropertyNumber : MonoBehaviour
    {
        [SerializeField]
        private TextMeshPro _text;
        [SerializeField]
        private Color _normalColor = Color.white;
        [SerializeField]
        private Color _increasedColor = Color.green;
        [SerializeField]
        private Color _decreasedColor = Color.red;
        public string text
        {
            get => _text.text;
            set => _text.text = value;
        }
        public void setTextColor(PropertyNumberColor color)
        {
            _text.color = color == PropertyNumberColor.Increased ? _increasedColor : color == PropertyNumberColor.Decreased ? _decreasedColor : _normalColor;
        }
    }

    /// <summary>
    /// Eases its object toward its target place, frame by frame, arriving when the duration has passed.
    /// </summary>
    public class PositionLerp : MonoBehaviour
    {
        public Vector3 targetPosition;
        public float duration = 0.2f;
        public float _time;
        private void Update()
        {
            _time += Time.deltaTime;
            float t = duration > 0 ? Mathf.Min(_time / duration, 1) : 1;
            transform.localPosition = transform.localPosition + (targetPosition - transform.localPosition) * t;
        }
    }

    /// <summary>
    /// An item of a list of cards in a dialog; its pointer events are handed on with it.
    /// </summary>
    public class CardUIItem : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public event Action<CardUIItem> onClick;
        public event Action<CardUIItem> onPointerEnter;
        public event Action<CardUIItem> onPointerExit;
        [SerializeField]
        private TableCard _card;
        public TableCard card => _card;
        protected virtual void Awake()
        {
        }
        public void OnPointerClick(PointerEventData eventData) => onClick?.Invoke(this);
        public void OnPointerEnter(PointerEventData eventData) => onPointerEnter?.Invoke(this);
        public void OnPointerExit(PointerEventData eventData) => onPointerExit?.Invoke(this);
    }

    /// <summary>
    /// A list of card items made from its template under its root; an item's events are handed on with its index.
    /// </summary>
    public class CardUIList<T> : MonoBehaviour where T : CardUIItem
    {
        public event Action<int> onItemClicked;
        public event Action<int> onItemPointerEnter;
        public event Action<int> onItemPointerExit;
        [SerializeField]
        private T _itemTemplate;
        [SerializeField]
        private Transform _itemRoot;
        public T add()
        {
            var item = Instantiate(_itemTemplate, _itemRoot);
            item.gameObject.SetActive(true);
            items.Add(item);
            addItemEvents(item);
            return item;
        }
        public void clear()
        {
            foreach (var item in items)
            {
                removeItemEvents(item);
                Destroy(item.gameObject);
            }
            items.Clear();
        }
        public T getItem(int index) => index >= 0 && index < items.Count ? items[index] : null;
        public int indexOf(T item) => items.IndexOf(item);
        protected virtual void addItemEvents(T item)
        {
            item.onClick += onItemClickCallback;
            item.onPointerEnter += onItemPointerEnterCallback;
            item.onPointerExit += onItemPointerExitCallback;
        }
        protected virtual void removeItemEvents(T item)
        {
            item.onClick -= onItemClickCallback;
            item.onPointerEnter -= onItemPointerEnterCallback;
            item.onPointerExit -= onItemPointerExitCallback;
        }
        void onItemClickCallback(CardUIItem item) => onItemClicked?.Invoke(indexOf((T)item));
        void onItemPointerEnterCallback(CardUIItem item) => onItemPointerEnter?.Invoke(indexOf((T)item));
        void onItemPointerExitCallback(CardUIItem item) => onItemPointerExit?.Invoke(indexOf((T)item));
        readonly List<T> items = new List<T>();
    }

    public class CardUIList : CardUIList<CardUIItem>
    {
    }

    public static class PileInsertHelper
    {
        /// <summary>
        /// Puts the item at the position of the row; the empty places at or after it move one on.
        /// </summary>
        public static void insertItem<T>(List<T> items, List<int> emptyPositions, int position, T item)
        {
            position = Math.Clamp(position, 0, items.Count);
            items.Insert(position, item);
            for (int i = 0; i < emptyPositions.Count; i++)
            {
                if (emptyPositions[i] >= position)
                    emptyPositions[i]++;
            }
        }
        /// <summary>
        /// Takes the item out of the row; the empty places after it move one back. False where the row has no such item.
        /// </summary>
        public static bool removeItem<T>(List<T> items, List<int> emptyPositions, T item)
        {
            int position = items.IndexOf(item);
            if (position < 0)
                return false;
            items.RemoveAt(position);
            for (int i = 0; i < emptyPositions.Count; i++)
            {
                if (emptyPositions[i] > position)
                    emptyPositions[i]--;
            }
            return true;
        }
    }

    public static class MeshRendererHelper
    {
        /// <summary>
        /// Puts the sprite's texture on the renderer's image through the property block.
        /// </summary>
        public static void setTableImageSprite(this MeshRenderer renderer, Sprite sprite, MaterialPropertyBlock propertyBlock)
        {
            renderer.GetPropertyBlock(propertyBlock);
            propertyBlock.SetTexture("_MainTex", sprite?.texture);
            renderer.SetPropertyBlock(propertyBlock);
        }
    }
}
