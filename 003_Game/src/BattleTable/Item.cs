/*
 * Weapon display on the table, built on TableUnit. Stat setters write attack and durability into
 * PropertyNumber texts, and state setters drive Animator bools on the inherited _animator. The
 * three keyword icons are toggled on and off, and setImageSprite draws the art through a shared
 * MaterialPropertyBlock. Pointer enter and exit are re-raised as events with this item as sender.
 */
using System;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.BattleTable
{
    /// <summary>
    /// 装备(武器)的UI。
    /// </summary>
    public class Item : TableUnit, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// 装备上器物。
        /// </summary>
        public SimpleAnim onEquip;
        /// <summary>
        /// 器物减少生命值。
        /// </summary>
        public SimpleAnim onLifeDown;
        /// <summary>
        /// 器物状态改变。
        /// </summary>
        public SimpleAnim onSetDefine;
        /// <summary>
        /// 器物销毁。
        /// </summary>
        public SimpleAnim onDestroy;

        /// <summary>
        /// 鼠标移入。
        /// </summary>
        public event Action<Item, PointerEventData> onPointerEnter;
        /// <summary>
        /// 鼠标移出。
        /// </summary>
        public event Action<Item, PointerEventData> onPointerExit;

        [SerializeField]
        private GameObject _attackTextObj;
        [SerializeField]
        private PropertyNumber _attackText;
        [SerializeField]
        private PropertyNumber _lifeText;
        [SerializeField]
        private MeshRenderer _imageRenderer;
        [SerializeField]
        private GameObject _lethalIconObj;
        [SerializeField]
        private GameObject _lifeDrainIconObj;
        [SerializeField]
        private GameObject _lastwordIconObj;

        /// <summary>
        /// Created lazily by propertyBlock on the first setImageSprite call and reused afterwards,
        /// so a sprite change does not allocate a new block.
        /// </summary>
        private MaterialPropertyBlock _propertyBlock;

        /// <summary>
        /// 攻击数字。
        /// </summary>
        public PropertyNumber attackNumber => _attackText;
        /// <summary>
        /// 耐久数字。
        /// </summary>
        public PropertyNumber durabilityNumber => _lifeText;

        /// <summary>
        /// The ?? assignment creates the block only while the field is null, then returns the same
        /// instance on every later access.
        /// </summary>
        private MaterialPropertyBlock propertyBlock => _propertyBlock ?? (_propertyBlock = new MaterialPropertyBlock());


        /// <summary>
        /// 设置攻击。
        /// </summary>
        /// <param name="value">攻击。</param>
        public void setAttack(int value)
        {
            // Negative attack shows as 0: a value of -2 is displayed as "0", while 5 stays "5".
            value = Mathf.Max(value, 0);
            _attackText.text = value.ToString();
        }

        /// <summary>
        /// 设置攻击文本颜色。
        /// </summary>
        /// <param name="color">颜色。</param>
        public void setAttackColor(PropertyNumberColor color)
        {
            _attackText.setTextColor(color);
        }

        /// <summary>
        /// 设置耐久。
        /// </summary>
        /// <param name="value">耐久。</param>
        public void setLife(int value)
        {
            // Durability is written as given, with no clamping to zero.
            _lifeText.text = value.ToString();
        }

        /// <summary>
        /// 设置耐久文本颜色。
        /// </summary>
        /// <param name="color">颜色。</param>
        public void setLifeColor(PropertyNumberColor color)
        {
            _lifeText.setTextColor(color);
        }

        /// <summary>
        /// 设置开放状态。
        /// </summary>
        /// <param name="open">开放。</param>
        public void setOpen(bool open)
        {
            // The Animator parameter is the inverse of the argument: open true sets ItemOff to
            // false.
            _animator.SetBool("ItemOff", !open);
        }

        /// <summary>
        /// 设置死亡状态。
        /// </summary>
        /// <param name="death">死亡。</param>
        public void setDeath(bool death)
        {
            // Death and Exists are separate Animator bools, so an item can be flagged dead while
            // still marked as existing; the Animator controller decides what that combination
            // shows.
            _animator.SetBool("Death", death);
        }

        /// <summary>
        /// 设置存在状态。
        /// </summary>
        /// <param name="exist">存在。</param>
        public void setExist(bool exist)
        {
            _animator.SetBool("Exists", exist);
        }

        /// <summary>
        /// 设置致命打击图标。
        /// </summary>
        /// <param name="value">致命打击。</param>
        public void setLethal(bool value)
        {
            // Each keyword icon is a separate object toggled on its own, so any combination of the
            // three can be shown.
            _lethalIconObj.SetActive(value);
        }

        /// <summary>
        /// 设置吸血图标。
        /// </summary>
        /// <param name="value">吸血。</param>
        public void setLifeDrain(bool value)
        {
            _lifeDrainIconObj.SetActive(value);
        }

        /// <summary>
        /// 设置遗言图标。
        /// </summary>
        /// <param name="value">遗言。</param>
        public void setLastword(bool value)
        {
            _lastwordIconObj.SetActive(value);
        }

        /// <summary>
        /// 设置图片。
        /// </summary>
        /// <param name="image">图片。</param>
        public void setImageSprite(Sprite image)
        {
            // A MaterialPropertyBlock carries per-renderer overrides, so the art can change
            // without creating a material instance for each weapon.
            MeshRendererHelper.setTableImageSprite(_imageRenderer, image, propertyBlock);
        }

        /// <summary>
        /// The EventSystem calls these explicit interface methods when the pointer enters or leaves
        /// this weapon's raycast target.
        /// </summary>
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
