/*
 * Wraps either a Card or a CardDefine, each constructor setting only one field; the implicit
 * conversions turn null into null rather than an empty wrapper.
 */
using UnityEngine;
using TouhouCardEngine;

namespace TouhouHeartstone
{
	public class DescribableCard
	{
		public Card card;
		public CardDefine define;
		public DescribableCard(Card card)
		{
			this.card = card;
		}
		public DescribableCard(CardDefine define)
		{
			this.define = define;
		}
		public static implicit operator DescribableCard(Card card)
		{
			if (card == null)
				return null;
			return new DescribableCard(card);
		}
		public static implicit operator DescribableCard(CardDefine define)
		{
			if (define == null)
				return null;
			return new DescribableCard(define);
		}
	}
}
