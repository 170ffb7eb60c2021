/*
 * Holds one player's 13-card arrangement and its evaluation. CalculateRankAll splits Cards into
 * back, middle and front, ranks each group, and then picks a special ranking. The rank properties
 * stay null until CalculateRankAll runs.
 */
using System.Collections.Generic;
using CardGameCommonLib.En;
using CardGameCommonLib.Comparator;
using ChinesePokerGameLogicLib;

namespace ChinesePokerGameLogicLib
{
    public class Hand : ECardGroup
    {
        private RankOfHand _back;
        private RankOfHand _middle;
        private RankOfHand _front;

        private SpecialRanking _specialRanking;

        public Hand(List<ECard> cards)
            : base(cards)
        {
        }

        /// <summary>
        /// Cards must hold at least 13 cards: back at 0-4, middle at 5-9, front at 10-12. The
        /// groups are GetRange copies taken before CheckSpecialHand sorts Cards in place, so they
        /// keep the arrangement's order.
        /// </summary>
        public void CalculateRankAll()
        {
            List<ECard> back = Cards.GetRange(0, 5);
            List<ECard> middle = Cards.GetRange(5, 5);
            List<ECard> front = Cards.GetRange(10, 3);

            _back = ChinesePokerGameUtils.CalculateRankOfHand(back);
            _middle = ChinesePokerGameUtils.CalculateRankOfHand(middle);
            _front = ChinesePokerGameUtils.CalculateRankOfHand(front);
            System.Diagnostics.Debug.WriteLine("fucking: " + _back.Ranking.Name);
            _specialRanking = ChinesePokerGameUtils.CheckSpecialHand(Cards);
            if (_specialRanking == null)
            {
                _specialRanking = ChinesePokerGameUtils.CheckTripeHand(back, middle, front);
            }
        }

        /// <summary>
        /// Throws on a null Back unless CalculateRankAll has run first.
        /// </summary>
        public override string ToString()
        {
            return Back.Ranking.Name + ", " + Middle.Ranking.Name + ", " + Front.Ranking.Name;
        }

        public SpecialRanking SpecialRanking { get { return _specialRanking; } }
        public RankOfHand Back { get { return _back; } }
        public RankOfHand Middle { get { return _middle; } }
        public RankOfHand Front { get { return _front; } }
    }

}
