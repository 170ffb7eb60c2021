/*
 * Defines a closed set of special whole-hand ranks in the same pattern as Ranking: static
 * instances pairing an integer value with a display name, built only through the private
 * constructor. Values yields them in ascending order, from 0 to 9. FromValue maps an integer back
 * to its instance.
 */
using System.Collections.Generic;

namespace ChinesePokerGameLogicLib
{
    public class SpecialRanking
    {
        /// <summary>
        /// Here BAD_HAND has value 0, not -1 as in Ranking, so the two types' values are separate
        /// scales and must not be mixed.
        /// </summary>
        public static SpecialRanking BAD_HAND = new SpecialRanking(0, "Binh lủng");
        public static SpecialRanking COMPLETED_STRAIGHT = new SpecialRanking(1, "Sảnh rồng");
        public static SpecialRanking COMPLETED_STRAIGHT_FLUSH = new SpecialRanking(2, "Rồng cuốn");
        public static SpecialRanking SIX_PAIR = new SpecialRanking(3, "Lục phé bôn");
        public static SpecialRanking THIRDTEEN_REDS = new SpecialRanking(4, "Đồng hoa 13 đỏ");
        public static SpecialRanking THIRDTEEN_BLACKS = new SpecialRanking(5, "Đồng hoa 13 đen");
        public static SpecialRanking TWELVE_REDS = new SpecialRanking(6, "Đồng hoa 12 đỏ");
        public static SpecialRanking TWELVE_BLACKS = new SpecialRanking(7, "Đồng hoa 12 đen");
        public static SpecialRanking THREE_FLUSHES = new SpecialRanking(8, "Ba thùng");
        public static SpecialRanking THREE_STRAIGHTS = new SpecialRanking(9, "Ba sảnh");
        string _name;
        int _value;
        private SpecialRanking(int value, string name)
        {
            _value = value;
            _name = name;
        }
        /// <summary>
        /// A new special rank must be added here as well, or FromValue will never return it.
        /// </summary>
        public static IEnumerable<SpecialRanking> Values
        {
            get
            {
                yield return BAD_HAND;
                yield return COMPLETED_STRAIGHT;
                yield return COMPLETED_STRAIGHT_FLUSH;
                yield return SIX_PAIR;
                yield return THIRDTEEN_REDS;
                yield return THIRDTEEN_BLACKS;
                yield return TWELVE_REDS;
                yield return TWELVE_BLACKS;
                yield return THREE_FLUSHES;
                yield return THREE_STRAIGHTS;
            }
        }

        public string Name => _name;

        public int Value => _value;

        /// <summary>
        /// Scans Values in order and returns the match: 3 gives SIX_PAIR, and anything outside 0 to
        /// 9 gives null.
        /// </summary>
        public static SpecialRanking FromValue(int value)
        {
            foreach (var en in Values)
            {
                if (en.Value == value)
                    return en;
            }
            return null;
        }
    }
}
