/*
 * Alternative orderings for ECard that can be passed to ECard.CompareTo or to a sort: ace high by
 * rank then suit, ace high by rank alone, and ace low by rank.
 */
using System.Collections.Generic;
using CardGameCommonLib.En;


namespace CardGameCommonLib.Comparator
{
    public class AceHighOderByIndexCompator : IComparer<ECard>
    {
        public int Compare(ECard x, ECard y)
        {
            // Ace's value 0 becomes 13, above king's 12, so ace of spades gives 13*4+0=52 and king
            // of hearts gives 12*4+3=51, which puts the ace later.
            var r1 = x.Rank == ERank.ACE ? 13 : x.Rank.Value;
            var r2 = y.Rank == ERank.ACE ? 13 : y.Rank.Value;
            return (r1 * 4 + x.Suit.Value) - ((r2 * 4) + y.Suit.Value);
        }
    }
    public class AceHighOrderByRankCompator : IComparer<ECard>
    {
        public int Compare(ECard x, ECard y)
        {
            var r1 = x.Rank == ERank.ACE ? 13 : x.Rank.Value;
            var r2 = y.Rank == ERank.ACE ? 13 : y.Rank.Value;
            // Suit is ignored, so cards of equal rank compare as 0.
            return r1 - r2;
        }
    }
    public class AceLowOrderByRankCompator : IComparer<ECard>
    {
        public int Compare(ECard x, ECard y)
        {
            return x.Rank.Value - y.Rank.Value;
        }
    }
}
