/*
 * Classifies Chinese poker hands. CalculateRankOfHand turns a three- or five-card group into a
 * RankOfHand holding a ranking, a highest card and ordered kickers. CheckSpecialHand looks for
 * bonus patterns across all 13 cards, and CheckTripeHand judges the three groups of an arrangement
 * against each other. Every method is static and keeps no state; the private predicates expect
 * lists already sorted so that equal ranks sit side by side and the last element is the highest
 * card. CheckTripeHand reranks each group through CalculateRankOfHand, and CheckSpecialHand and
 * IsThreeStraights sort the lists they are given in place.
 */
using System;
using System.Collections.Generic;
using CardGameCommonLib.En;
using CardGameCommonLib.Comparator;
using ChinesePokerGameLogicLib;

namespace ChinesePokerGameLogicLib
{
    public class ChinesePokerGameUtils
    {
        /// <summary>
        /// Tries patterns from strongest to weakest and returns at the first match, so a group gets
        /// only its best ranking. Two sorted copies are taken, so the caller's list keeps its
        /// order: aceHighList drives almost every check, and aceLowList is used only to spot the
        /// A-2-3-4-5 run. A list of any size other than three or five falls through to the default
        /// RankOfHand: BAD_HAND, a null HighestCard and no kickers.
        /// </summary>
        public static RankOfHand CalculateRankOfHand(List<ECard> cards)
        {
            RankOfHand rank = new RankOfHand();
            List<ECard> aceHighList = new List<ECard>(cards);
            aceHighList.Sort(new AceHighOderByIndexCompator());

            List<ECard> aceLowList = new List<ECard>(cards);
            aceLowList.Sort(new AceLowOrderByRankCompator());

            // A three-card front group is never tested for straights or flushes, only for trips, a
            // pair or high card.
            if (aceHighList.Count == 3)
            {
                if (IsThreeOfAKind(aceHighList))
                {
                    rank.Ranking = Ranking.THREE_OF_A_KIND;
                    rank.HighestCard = aceHighList[2];

                    return rank;
                }
                else
                {
                    // Tries the upper window (indices 1-2) before the lower one (0-1). Three cards
                    // hold at most one pair, and the kicker is the single card outside the window.
                    for (int i = 1; i >= 0; i--)
                    {
                        List<ECard> pairList = aceHighList.GetRange(i, 2);
                        if (IsPair(pairList))
                        {
                            rank.Ranking = Ranking.ONE_PAIR;
                            rank.HighestCard = pairList[1];

                            for (int j = aceHighList.Count - 1; j >= 0; j--)
                            {
                                if ((j >= i) && (j < (i + 2)))
                                {
                                    continue;
                                }

                                rank.Kicker.Add(aceHighList[j]);
                            }

                            return rank;
                        }
                    }

                    rank.Ranking = Ranking.HIGH_CARD;
                    rank.HighestCard = aceHighList[aceHighList.Count - 1];

                    // Kickers go in high to low (index 1, then 0) because RankOfHand.CompareTo
                    // compares kickers position by position.
                    for (int i = 1; i >= 0; i--)
                    {
                        rank.Kicker.Add(aceHighList[i]);
                    }
                }

                return rank;
            }
            else if (cards.Count == 5)
            {
                if (IsStraight(aceHighList) && IsFlush(aceHighList))
                {
                    ECard highestCard = aceHighList[aceHighList.Count - 1];
                    // A straight flush topped by an ACE is reported as ROYAL_FLUSH.
                    rank.Ranking = highestCard.Rank == ERank.ACE ? Ranking.ROYAL_FLUSH : Ranking.STRAIGHT_FLUSH;
                    rank.HighestCard = highestCard;

                    return rank;
                }
                else if (IsLowestStraight(aceLowList) && IsFlush(aceLowList))
                {
                    rank.Ranking = Ranking.STRAIGHT_FLUSH;
                    rank.HighestCard = aceLowList[aceLowList.Count - 1];

                    return rank;
                }

                // Among five sorted cards, four equal ranks can only sit at indices 1-4 or 0-3, so
                // these two windows cover every case.
                for (int i = 1; i >= 0; i--)
                {
                    List<ECard> quadsList = aceHighList.GetRange(i, 4);
                    if (IsFourOfAKind(quadsList))
                    {
                        rank.Ranking = Ranking.FOUR_OF_A_KIND;
                        rank.HighestCard = quadsList[quadsList.Count - 1];

                        return rank;
                    }
                }

                // Full house: each three-card window is tried from the top, and the inner loop
                // skips any start index whose pair window would overlap the set. Example: a set at
                // 2-4 leaves only j = 0 (cards 0-1), and a set at 0-2 leaves only j = 3 (cards
                // 3-4). A set at 1-3 leaves no pair window, so the search moves on.
                for (int i = aceHighList.Count - 3; i >= 0; i--)
                {
                    List<ECard> setList = aceHighList.GetRange(i, 3);

                    if (IsThreeOfAKind(setList))
                    {
                        for (int j = aceHighList.Count - 2; j >= 0; j--)
                        {
                            if ((j >= (i - 1)) && (j < (i + 3)))
                            {
                                continue;
                            }

                            List<ECard> pairList = aceHighList.GetRange(j, 2);

                            if (IsPair(pairList))
                            {
                                rank.Ranking = Ranking.FULL_HOUSE;
                                rank.HighestCard = setList[setList.Count - 1];

                                return rank;
                            }
                        }
                    }
                }

                // Flush kickers are all five cards, reversed into high-to-low order, with
                // HighestCard included.
                if (IsFlush(aceHighList))
                {
                    rank.Ranking = Ranking.FLUSH;
                    rank.HighestCard = aceHighList[aceHighList.Count - 1];
                    rank.Kicker = new List<ECard>(aceHighList);
                    rank.Kicker.Reverse();

                    return rank;
                }
                else if (IsStraight(aceHighList))
                {
                    rank.Ranking = Ranking.STRAIGHT;
                    rank.HighestCard = aceHighList[aceHighList.Count - 1];

                    // Straight kickers are stored in aceHighList order, low to high.
                    rank.Kicker.AddRange(aceHighList);

                    return rank;
                }
                else if (IsLowestStraight(aceLowList))
                {
                    // The low run takes its HighestCard (the FIVE) from aceLowList, while its
                    // kickers come from aceHighList.
                    rank.Ranking = Ranking.STRAIGHT;
                    rank.HighestCard = aceLowList[aceLowList.Count - 1];
                    rank.Kicker.AddRange(aceHighList);

                    return rank;
                }

                // This is reached only after the full house test failed, so a set found here sits
                // beside two unmatched cards; no kickers are recorded for it.
                for (int i = aceHighList.Count - 3; i >= 0; i--)
                {
                    List<ECard> setList = aceHighList.GetRange(i, 3);

                    if (IsThreeOfAKind(setList))
                    {
                        rank.Ranking = Ranking.THREE_OF_A_KIND;
                        rank.HighestCard = setList[setList.Count - 1];

                        return rank;
                    }
                }

                // Scans pair windows from the top, so pairList1 is the higher pair. The inner loop
                // starts at i - 2 so the two pairs cannot share a card. Example: sorted 3,3,7,9,9
                // gives i = 3 (nines) and j = 0 (threes), so Kicker = [3, 7]: one card of the
                // lower pair first, then the single card.
                for (int i = aceHighList.Count - 2; i >= 0; i--)
                {
                    List<ECard> pairList1 = aceHighList.GetRange(i, 2);

                    if (IsPair(pairList1))
                    {
                        for (int j = i - 2; j >= 0; j--)
                        {
                            List<ECard> parList2 = aceHighList.GetRange(j, 2);

                            if (IsPair(parList2))
                            {
                                rank.Ranking = Ranking.TWO_PAIR;
                                rank.HighestCard = pairList1[pairList1.Count - 1];
                                rank.Kicker.Add(parList2[0]);

                                for (int k = aceHighList.Count - 1; k >= 0; k--)
                                {
                                    if ((k >= i) && (k < (i + 2)) || ((k >= j) && (k < (j + 2))))
                                    {
                                        continue;
                                    }

                                    rank.Kicker.Add(aceHighList[k]);
                                }

                                return rank;
                            }
                        }

                        // A pair with no second pair below it ranks as one pair; its kickers are
                        // the three other cards, high to low.
                        rank.Ranking = Ranking.ONE_PAIR;
                        rank.HighestCard = pairList1[pairList1.Count - 1];

                        for (int j = aceHighList.Count - 1; j >= 0; j--)
                        {
                            if ((j >= i) && (j < (i + 2)))
                            {
                                continue;
                            }

                            rank.Kicker.Add(aceHighList[j]);
                        }

                        return rank;
                    }
                }

                // With no pattern matched, the top card leads and the other four follow as
                // kickers, from index 3 down to 0.
                rank.Ranking = Ranking.HIGH_CARD;
                rank.HighestCard = aceHighList[4];
                for (int i = 3; i >= 0; i--)
                {
                    rank.Kicker.Add(aceHighList[i]);
                }

                return rank;
            }

            return rank;
        }

        /// <summary>
        /// Checks whole-hand patterns in a fixed priority and returns null when none applies. It
        /// sorts the caller's list in place, so callers that need the original order must copy the
        /// groups out first, as Hand.CalculateRankAll does.
        /// </summary>
        public static SpecialRanking CheckSpecialHand(List<ECard> allCards)
        {
            allCards.Sort(new AceHighOderByIndexCompator());

            // On 13 sorted cards, a straight means each card sits exactly one rank above the one
            // before it, so the hand holds one card of each rank.
            if (IsStraight(allCards))
            {
                return IsFlush(allCards) ? SpecialRanking.COMPLETED_STRAIGHT_FLUSH : SpecialRanking.COMPLETED_STRAIGHT;
            }
            else if (IsThirdteenReds(allCards))
            {
                return SpecialRanking.THIRDTEEN_REDS;
            }
            else if (IsThirdteenBlacks(allCards))
            {
                return SpecialRanking.THIRDTEEN_BLACKS;
            }
            else
            {
                // Counts SPADE and CLUB cards: 12 gives TWELVE_BLACKS and 1 gives TWELVE_REDS.
                // Hands of a single colour were already caught above.
                int result = IsTwelveCardsSameColorAndOneCardsDiffColor(allCards);
                if (result != 0)
                {
                    return result > 0 ? SpecialRanking.TWELVE_BLACKS : SpecialRanking.TWELVE_REDS;
                }
                else if (IsSixPairs(allCards))
                {
                    return SpecialRanking.SIX_PAIR;
                }
            }

            return null;
        }

        /// <summary>
        /// Judges a finished arrangement in this order: three flushes, then three straights, then
        /// the rule that back must beat middle and middle must beat front. A tie also counts as
        /// BAD_HAND because the test is &lt;= 0. Returns null for a legal arrangement with no
        /// bonus.
        /// </summary>
        public static SpecialRanking CheckTripeHand(List<ECard> back, List<ECard> middle, List<ECard> front)
        {
            if (IsThreeFlushes(back, middle, front))
            {
                return SpecialRanking.THREE_FLUSHES;
            }
            else if (IsThreeStraights(back, middle, front))
            {
                return SpecialRanking.THREE_STRAIGHTS;
            }
            else if ((CalculateRankOfHand(back)).CompareTo(CalculateRankOfHand(middle)) <= 0)
            {
                return SpecialRanking.BAD_HAND;
            }
            else if (CalculateRankOfHand(middle).CompareTo(CalculateRankOfHand(front)) <= 0)
            {
                return SpecialRanking.BAD_HAND;
            }

            return null;
        }

        /// <summary>
        /// Needs a non-empty list sorted ascending. Card i must compare to card 0 with a result of
        /// exactly i, so this relies on CompareTo under AceHighOrderByRankCompator returning the
        /// rank distance. Example: 5,6,7,8,9 passes because 8 against 5 gives 3 at index 3; any
        /// pair or gap breaks the count.
        /// </summary>
        private static bool IsStraight(List<ECard> cards)
        {
            ECard last = cards[0];
            for (int i = 1; i < cards.Count; i++)
            {
                if (cards[i].CompareTo(last, new AceHighOrderByRankCompator()) != i)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the same distance test with ACE counted low, so A,2,3,4,5 sorted ace-low passes.
        /// </summary>
        private static bool IsLowestStraight(List<ECard> cards)
        {
            ECard last = cards[0];
            for (int i = 1; i < cards.Count; i++)
            {
                if (cards[i].CompareTo(last, new AceLowOrderByRankCompator()) != i)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares each card's Suit.Value with the first card's; the list must not be empty.
        /// </summary>
        private static bool IsFlush(List<ECard> cards)
        {
            int suit = cards[0].Suit.Value;
            for (int i = 1; i < cards.Count; i++)
            {
                if (cards[i].Suit.Value != suit)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsFourOfAKind(List<ECard> cards)
        {
            if (cards.Count != 4)
            { return false; }

            int rank = cards[0].Rank.Value;
            for (int i = 1; i < cards.Count; i++)
            {
                if (cards[i].Rank.Value != rank)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsThreeOfAKind(List<ECard> cards)
        {
            if (cards.Count != 3)
            { return false; }

            int rank = cards[0].Rank.Value;
            for (int i = 1; i < cards.Count; i++)
            {
                if (cards[i].Rank.Value != rank)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsPair(List<ECard> cards)
        {
            if (cards.Count != 2) { return false; }

            return cards[0].Rank.Value == cards[1].Rank.Value ? true : false;
        }

        /// <summary>
        /// Only SPADE and CLUB are rejected, so every other suit counts as red; an empty list
        /// returns true.
        /// </summary>
        private static bool IsThirdteenReds(List<ECard> cards)
        {
            foreach (ECard card in cards)
            {
                if (card.Suit == ESuit.SPADE || card.Suit == ESuit.CLUB)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsThirdteenBlacks(List<ECard> cards)
        {
            foreach (ECard card in cards)
            {
                if (card.Suit == ESuit.HEART || card.Suit == ESuit.DIAMOND)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sorts its own copy by rank and walks pair windows from the top. After a match, i drops
        /// one extra step so no card joins two pairs. Four of a kind therefore counts as two pairs,
        /// and exactly six pairs are required.
        /// </summary>
        private static bool IsSixPairs(List<ECard> cards)
        {
            List<ECard> aceHighList = new List<ECard>(cards);
            aceHighList.Sort(new AceHighOrderByRankCompator());
            int count = 0;

            for (int i = aceHighList.Count - 2; i >=0; i--)
            {
                List<ECard> pair = aceHighList.GetRange(i, 2);
                if (IsPair(pair))
                {
                    count++;
                    i = i - 1;
                }
            }

            return count == 6 ? true : false;
        }

        /// <summary>
        /// Returns 1, -1 or 0 instead of a bool, so a single counting pass can report either
        /// colour.
        /// </summary>
        private static int IsTwelveCardsSameColorAndOneCardsDiffColor(List<ECard> cards)
        {
            int blackCardsNumber = 0;
            foreach (ECard card in cards)
            {
                if (card.Suit == ESuit.SPADE || card.Suit == ESuit.CLUB)
                {
                    blackCardsNumber++;
                }
            }

            if (blackCardsNumber == 12)
                return 1;

            if (blackCardsNumber == 1)
                return -1;
            return 0;
        }

        /// <summary>
        /// Back and middle are judged through CalculateRankOfHand, which never tests three cards
        /// for a straight. Front is therefore sorted in place, ace high and then ace low, and
        /// tested directly.
        /// </summary>
        private static bool IsThreeStraights(List<ECard> back, List<ECard> middle, List<ECard> front)
        {
            RankOfHand rank1 = CalculateRankOfHand(back);
            if (rank1.Ranking == Ranking.STRAIGHT || rank1.Ranking == Ranking.STRAIGHT_FLUSH || rank1.Ranking == Ranking.ROYAL_FLUSH)
            {
                RankOfHand rank2 = CalculateRankOfHand(middle);
                if (rank2.Ranking == Ranking.STRAIGHT || rank2.Ranking == Ranking.STRAIGHT_FLUSH || rank2.Ranking == Ranking.ROYAL_FLUSH)
                {
                    front.Sort(new AceHighOrderByRankCompator());
                    if (IsStraight(front))
                        return true;
                    front.Sort(new AceLowOrderByRankCompator());
                    if (IsLowestStraight(front))
                        return true;
                }
            }

            return false;
        }
        private static bool IsThreeFlushes(List<ECard> back, List<ECard> middle, List<ECard> front)
        {
            if (IsFlush(back) && IsFlush(middle) && IsFlush(front))
                return true;

            return false;
        }
    }
}
