/*
 * Shows a secret or a mission on the board: setMission swaps which of the two visual roots is
 * active, and setSecretOpen drives the Animator's Darken flag as the inverse of open.
 * triggerMission writes the mission text before firing the MissionTrigger animation. Hover enter
 * and exit are re-raised as events carrying only this instance, without pointer data.
 */
using System;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.BattleTable
{
    public class Secret : TableUnit, IPointerEnterHandler, IPointerExitHandler
    {
        public SimpleAnim onSecretEnter;
        public SimpleAnim onSecretTrigger;
        public SimpleAnim onSecretExit;
        public SimpleAnim onMissionEnter;
        public SimpleAnim onMissionTrigger;
        public SimpleAnim onMissionExit;
        public SimpleAnim onMissionCompleted;
        public SimpleAnim onSetDefine;

        #region Ctrl Events

        public event Action<Secret> onPointerEnter;
        public event Action<Secret> onPointerExit;

        #endregion


        #region inspector property
        [SerializeField]
        private GameObject _secretObj;
        [SerializeField]
        private GameObject _missionObj;
        [SerializeField]
        private Transform _dummyTarget;
        [SerializeField]
        private TMPro.TextMeshPro _missionText;
        [SerializeField]
        private TableCard _card;
        #endregion
        public Transform dummyTarget
        {
            get
            {
                return _dummyTarget;
            }
        }
        public TableCard card { get { return _card; } }
        public HeadSlots headSlots { get; set; }

        /// <summary>
        /// Exactly one root is active after the call: true shows the mission root and hides the
        /// secret root, false the reverse.
        /// </summary>
        public void setMission(bool mission)
        {
            _secretObj.SetActive(!mission);
            _missionObj.SetActive(mission);
        }
        /// <summary>
        /// open false sets Darken true, and open true clears it.
        /// </summary>
        public void setSecretOpen(bool open)
        {
            animator.SetBool("Darken", !open);
        }
        /// <summary>
        /// The text is set before the trigger so the animation starts with the new text already in
        /// place.
        /// </summary>
        public void triggerMission(string text)
        {
            _missionText.text = text;
            animator.SetTrigger("MissionTrigger");
        }

        #region Pointer interface

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            onPointerEnter?.Invoke(this);
        }
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            onPointerExit?.Invoke(this);
        }

        #endregion
    }
}
