/*
 * A concrete card over ERank and ESuit. It maps to and from an index in 0–51 computed as rank
 * times four plus suit, and it orders cards by that index unless a comparator is supplied.
 */
using System;
using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    public class ECard : Card<ERank, ESuit>
    {
        public ECard(ERank rank, ESuit suit)
        {
            this.Rank = rank;
            this.Suit = suit;
        }
        public override int Index => Rank.Value * 4 + Suit.Value;

        public override int CompareTo(Card<ERank, ESuit> other)
        {
            return Index == other.Index ? 0 : Index > other.Index ? 1 : -1;
        }

        public int CompareTo(ECard other, IComparer<ECard> comparator)
        {
            return comparator.Compare(this, other);
        }

        public override string ToString()
        {
            if (Rank != null && Suit != null)
                return $"{Rank.Icon}{Suit.Icon}";
            return null;
        }
        public static ECard FromIndex(int index)
        {
            // This inverts Index: 38 gives rank 9 (ten) and suit 2 (diamond). An index outside
            // 0–51 leaves the rank or suit null, and ToString then returns null.
            var r = index / 4;
            var s = index % 4;
            var rank = ERank.FromValue(r);
            var suit = ESuit.FromValue(s);
            return new ECard(rank, suit);
        }
    }
}
