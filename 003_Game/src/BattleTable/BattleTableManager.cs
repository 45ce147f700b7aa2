/*
 * The battle table: it shows a game of the rules on its components and plays the game's
 * animations on them. Effects find the cards they go between by the transforms that show them.
 */
using System.Collections.Generic;
using Game.Animations;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using UnityEngine;

namespace Game.BattleTable
{
    public class BattleTableManager : MonoBehaviour, IVFXTable
    {
        public CardEngine game { get; private set; }

        /// <summary>
        /// The transform that shows the card; nothing for a card the table does not show.
        /// </summary>
        public Transform getCardTransform(int cardId) => cardTransforms.TryGetValue(cardId, out var transform) ? transform : null;
        public void setCardTransform(int cardId, Transform transform) => cardTransforms[cardId] = transform;
        /// <summary>
        /// An area effect of a card plays over its owner's master, in the middle of that side of the table.
        /// </summary>
        public Transform getEventSkinAnimArea(EventArg effectArg, IEventArg eventArg)
        {
            var card = (effectArg?.define as IEffectEventDefine)?.getCard(effectArg) as Card;
            var master = card?.owner?.getMaster();
            return master == null ? null : getCardTransform(master.id);
        }

        readonly Dictionary<int, Transform> cardTransforms = new Dictionary<int, Transform>();
    }
}
