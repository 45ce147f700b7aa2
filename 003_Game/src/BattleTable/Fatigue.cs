/*
 * Fatigue card display. setDamage writes the localized damage text, and other code drives the card
 * through the exposed Animator and PositionLerp and the onFatigue animation.
 */
using MukioI18n;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.Rendering;

namespace Game.BattleTable
{
    /// <summary>
    /// 疲劳牌的UI。
    /// </summary>
    public class Fatigue : MonoBehaviour
    {
        /// <summary>
        /// 疲劳动画。
        /// </summary>
        public SimpleAnim onFatigue;

        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private PositionLerp _positionLerp;
        [SerializeField]
        private TMPro.TextMeshPro _desc;
        /// <summary>
        /// The attribute tags the source string with a translator note saying that {0} is the
        /// fatigue damage. The constant itself is what setDamage passes to lang._ along with the
        /// damage.
        /// </summary>
        [TranslateMsg("疲劳描述（{0}为疲劳伤害）")]
        private const string GAME_FATIGUE_DESC = "没有牌了，你受到了{0}点伤害！";

        /// <summary>
        /// 设置伤害。
        /// </summary>
        /// <param name="damage">疲劳伤害。</param>
        /// <param name="lang">本地化语言翻译。</param>
        public void setDamage(int damage, LangManager lang)
        {
            // damage表示获得这张疲劳牌的疲劳伤害
            _desc.text = lang._(GAME_FATIGUE_DESC, damage);
        }

        /// <summary>
        /// 隐藏/显示。
        /// </summary>
        /// <param name="active">显示。</param>
        public void setActive(bool active)
        {
            // This only toggles the object, so the description text stays until setDamage is
            // called again.
            gameObject.SetActive(active);
        }

        /// <summary>
        /// 动画组件。
        /// </summary>
        public Animator animator => _animator;

        /// <summary>
        /// 位置缓动位置参数。
        /// </summary>
        public PositionLerp positionLerp => _positionLerp;
    }
}
