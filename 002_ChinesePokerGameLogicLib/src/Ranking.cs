/*
 * Defines a closed set of poker hand ranks as static instances, each pairing an integer value with
 * a display name. The private constructor means no other instance can be made. Values yields them
 * in ascending order, from -1 to 9. FromValue maps an integer back to its instance by scanning
 * Values.
 */
using System.Collections.Generic;

namespace ChinesePokerGameLogicLib
{
    public class Ranking
    {
        /// <summary>
        /// Value -1 sits below HIGH_CARD's 0, so ordering by Value puts a bad hand under every real
        /// rank.
        /// </summary>
        public static Ranking BAD_HAND = new Ranking(-1, "Binh lủng");
        public static Ranking HIGH_CARD = new Ranking(0, "Mậu thầu");
        public static Ranking ONE_PAIR = new Ranking(1, "Đôi");
        public static Ranking TWO_PAIR = new Ranking(2, "Thú");
        public static Ranking THREE_OF_A_KIND = new Ranking(3, "Sám cô");
        public static Ranking STRAIGHT = new Ranking(4, "Sảnh");
        public static Ranking FLUSH = new Ranking(5, "Thùng");
        public static Ranking FULL_HOUSE = new Ranking(6, "Cù lũ");
        public static Ranking FOUR_OF_A_KIND = new Ranking(7, "Tứ quý");
        public static Ranking STRAIGHT_FLUSH = new Ranking(8, "Thùng phá sảnh");
        public static Ranking ROYAL_FLUSH = new Ranking(9, "Thùng phá sảnh lớn");
        string _name;
        int _value;
        private Ranking(int value, string name)
        {
            _value = value;
            _name = name;
        }
        /// <summary>
        /// A new rank must be added here too, or FromValue will never find it.
        /// </summary>
        public static IEnumerable<Ranking> Values
        {
            get
            {
                yield return BAD_HAND;
                yield return HIGH_CARD;
                yield return ONE_PAIR;
                yield return TWO_PAIR;
                yield return THREE_OF_A_KIND;
                yield return STRAIGHT;
                yield return FLUSH;
                yield return FULL_HOUSE;
                yield return FOUR_OF_A_KIND;
                yield return STRAIGHT_FLUSH;
                yield return ROYAL_FLUSH;
            }
        }

        public string Name => _name;

        public int Value => _value;

        /// <summary>
        /// Linear scan over Values: 4 returns STRAIGHT, while 10 or -2 matches nothing and returns
        /// null, so callers must check the result.
        /// </summary>
        public static Ranking FromValue(int value)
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
