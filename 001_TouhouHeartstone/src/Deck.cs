/*
 * Builds a deck from a master card reference plus ordinary card references, storing each distinct
 * reference once in cardList with a copy count. Every constructor ends in the four-argument one,
 * which feeds the references through addCards. addCard and removeCard keep the counts up to date
 * and drop an entry when its count reaches zero. toDefRefArray expands the counts back into a flat
 * array, and getCardPools gathers the distinct pool ids used by the master and the deck cards.
 */
using System;
using System.Linq;
using TouhouCardEngine;
using System.Collections.Generic;
namespace TouhouHeartstone
{
    [Serializable]
    public class Deck
    {
        public int id;
        public string name;
        public DefineReference masterCardRef;
        public List<DeckCardPoolItem> cardPoolList = new List<DeckCardPoolItem>();
        public List<DeckItem> cardList = new List<DeckItem>();
        public Deck(int id, string name, DefineReference masterCardRef, IEnumerable<DefineReference> cardRefs)
        {
            this.id = id;
            this.name = name;
            this.masterCardRef = masterCardRef;
            addCards(cardRefs);
        }
        public Deck(DefineReference masterCardRef, IEnumerable<DefineReference> cardRefs) : this(0, null, masterCardRef, cardRefs)
        {

        }
        /// <summary>
        /// Element 0 becomes the master card and the rest become deck cards, so the array must hold
        /// at least one element.
        /// </summary>
        public Deck(DefineReference[] cardRefs) : this(cardRefs[0], cardRefs.Skip(1))
        {

        }
        /// <summary>
        /// Passing null cards leaves cardList empty, because addCards returns early on null.
        /// </summary>
        public Deck() : this(0, null, null, null)
        {

        }
        public void setCards(IEnumerable<DefineReference> cardsRef)
        {
            clearCards();
            addCards(cardsRef);
        }
        public void addCard(DefineReference cardRef)
        {
            // Matching uses the == operator on DefineReference; a hit bumps the existing entry in
            // place, since DeckItem is a class.
            int index = cardList.FindIndex(e => e.cardRef == cardRef);
            if (index < 0)
            {
                cardList.Add(new DeckItem { cardRef = cardRef, count = 1 });
            }
            else
            {
                cardList[index].count++;
            }
        }
        public void addCards(IEnumerable<DefineReference> cardsRef)
        {
            if (cardsRef == null)
                return;
            foreach (var cardRef in cardsRef)
            {
                addCard(cardRef);
            }
        }
        public bool removeCard(DefineReference defRef)
        {
            var item = cardList.FirstOrDefault(i => i.cardRef == defRef);
            if (item == null)
                return false;
            return removeCard(item);
        }
        public bool removeCard(DeckItem deckItem)
        {
            if (!cardList.Contains(deckItem))
                return false;
            // The count is decremented first, so an entry with count 1 is removed from the list
            // instead of staying at 0.
            deckItem.count--;
            if (deckItem.count <= 0)
                cardList.Remove(deckItem);
            return true;
        }
        public void clearCards()
        {
            cardList.Clear();
        }
        public int getCardCount(long cardPoolId, int id)
        {
            // Returns 0 when no entry matches both the pool id and the define id.
            return cardList.Find(c => c.cardRef.cardPoolId == cardPoolId && c.cardRef.defineId == id)?.count ?? 0;
        }
        public int getCardCount()
        {
            // Counts copies, not entries, and leaves out the master card: entries with counts 2
            // and 1 give 3.
            return cardList.Sum(item => item.count);
        }
        public DefineReference[] toDefRefArray(bool includeMasterCard = true)
        {
            // With master M and entries {A,2} and {B,1}, the result is [M,A,A,B]; M is added even
            // if it is null.
            var list = includeMasterCard ? new List<DefineReference> { masterCardRef } : new List<DefineReference>();

            foreach (var item in cardList)
            {
                // Entries with a null reference, a defineId of 0 or a count below 1 add nothing to
                // the array.
                if (item.cardRef == null || item.cardRef.defineId == 0 || item.count < 1)
                    continue;
                list.AddRange(Enumerable.Repeat(item.cardRef, item.count));
            }
            return list.ToArray();
        }
        public long[] getCardPools()
        {
            HashSet<long> poolList = new HashSet<long>();
            void addDefineRef(DefineReference defRef)
            {
                if (defRef == null)
                    return;
                // For a negative defineId the pool id is computed from the define id itself, not
                // read from cardPoolId.
                if(defRef.defineId < 0)
                {
                    poolList.Add(CardDefineHelper.getCardPoolId(defRef.defineId));
                }
                else
                {
                    poolList.Add(defRef.cardPoolId);
                }
            }
            addDefineRef(masterCardRef);
            for (int i = 0; i < cardList.Count; i++)
            {
                addDefineRef(cardList[i].cardRef);
            }
            // The HashSet removes duplicate pool ids, so the array's order is not fixed.
            return poolList.ToArray();
        }
    }
    [Serializable]
    public class DeckItem
    {
        public DefineReference cardRef;
        public int count;
    }
    [Serializable]
    public class DeckCardPoolItem
    {
        public long cardPoolId;
        public int edition;
    }
}
