/*
 * Holds one immutable playing card whose suit and value are fixed at construction and whose colour
 * is derived from the suit.
 */
namespace MelriRia {

	public class VideoPokerCard {

		eCardsColor m_cardColor;
		eCardsSuit m_cardSuit;
		eCardValue m_cardValue;

		public VideoPokerCard(eCardsSuit cardSuit, eCardValue cardValue) {
			m_cardSuit = cardSuit;
			m_cardValue = cardValue;

			// Only hearts and diamonds are red; every other suit, NONE included, counts as black.
			if (m_cardSuit == eCardsSuit.HEARTS || m_cardSuit == eCardsSuit.DIAMONDS) {
				m_cardColor = eCardsColor.RED;
			}

			else {
				m_cardColor = eCardsColor.BLACK;
			}
			
		}

		public eCardsColor Color {

			get {
				return m_cardColor;
			}
		}

		public eCardsSuit Suit {

			get {
				return m_cardSuit;
			}
		}

		public eCardValue Value {

			get {
				return m_cardValue;
			}
		}
	}
}
