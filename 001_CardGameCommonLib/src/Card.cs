/*
 * Abstract base for a playing card that pairs a rank and a suit. Subclasses decide the integer
 * Index and the natural ordering that CompareTo uses.
 */
using System;

namespace CardGameCommonLib
{
    public abstract class Card<TRank, TSuit>
        : IComparable<Card<TRank, TSuit>>
         where TRank : IRank
         where TSuit : ISuit
    {
        private TRank _rank;
        private TSuit _suit;
        /// <summary>
        /// Subclasses derive a numeric position from rank and suit.
        /// </summary>
        public abstract int Index { get; }
        public abstract int CompareTo(Card<TRank, TSuit> other);
        protected Card()
        {            
        }
        public TRank Rank
        {
            get => _rank;
            set => _rank = value;
        }
        public TSuit Suit
        {
            get => _suit;
            set => _suit = value;
        }
    }   
}
