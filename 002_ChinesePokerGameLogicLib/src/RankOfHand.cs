/*
 * Records the strength of one hand group as a Ranking, a highest card and an ordered kicker list,
 * and orders groups by those values.
 */
using System;
using System.Collections.Generic;
using CardGameCommonLib.En;
using CardGameCommonLib.Comparator;
using ChinesePokerGameLogicLib;

namespace ChinesePokerGameLogicLib
{
    public class RankOfHand : IComparable<RankOfHand>
    {
        private Ranking _ranking;
        private ECard _highestCard;
        private List<ECard> _kicker;

        /// <summary>
        /// A new instance is BAD_HAND with no highest card and an empty kicker list, which is what
        /// CalculateRankOfHand returns for unsupported group sizes.
        /// </summary>
        public RankOfHand()
        {
            _ranking = Ranking.BAD_HAND;
            _kicker = new List<ECard>();
        }

        public Ranking Ranking { get { return _ranking; } set { _ranking = value; } }
        public ECard HighestCard { get { return _highestCard; } set { _highestCard = value; } }
        public List<ECard> Kicker { get { return _kicker; } set { _kicker = value; } }

        /// <summary>
        /// The first comparison key. A STRAIGHT or STRAIGHT_FLUSH topped by a FIVE (the A-2-3-4-5
        /// run) gets 0.5 added, which places it above every other hand of the same Ranking.
        /// </summary>
        public float RankValue
        {
            get
            {
                float value = this.Ranking.Value;
                if (HighestCard != null)
                {
                    if ((Ranking == Ranking.STRAIGHT_FLUSH || Ranking == Ranking.STRAIGHT) && HighestCard.Rank == ERank.FIVE)
                    {
                        value += 0.5f;
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Compares RankValue first, then HighestCard ace-high, then kickers position by position
        /// up to the shorter list; any difference comes back as 1 or -1. When this HighestCard is
        /// null and the values match, the result is 0.
        /// </summary>
        public int CompareTo(RankOfHand other)
        {
            if (RankValue != other.RankValue)
            {
                return RankValue > other.RankValue ? 1 : -1;
            }
            else if(HighestCard != null)
            {
                int result = HighestCard.CompareTo(other.HighestCard, new AceHighOrderByRankCompator());
                if (result == 0)
                {
                    for (int n = 0; n < Kicker.Count && n < other.Kicker.Count; n++)
                    {
                        ECard selfCard = Kicker[n];
                        ECard otherCard = other.Kicker[n];
                        int kicker = selfCard.CompareTo(otherCard, new AceHighOrderByRankCompator());
                        if (kicker != 0)
                        {
                            return kicker > 0 ? 1 : -1;
                        }
                    }

                    return result;
                }
                else
                {
                    return result > 0 ? 1 : -1;
                }
            }

            return 0;
        }
    }
}
