/*
 * Defines the thirteen ranks as fixed instances, from ace low at value 0 to king at 12, each with
 * a display icon that ECard.ToString uses. The constructor is private, so these are the only
 * ranks, and the comparators can test for ace with reference equality. Values lists the ranks in
 * ascending value order, and FromValue searches that list.
 */
using System.Collections;
using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    public class ERank : IRank
    {
        public static ERank ACE = new ERank(0, "ace", new[] { "a" },"A");
        public static ERank TWO = new ERank(1, "two", new[] { "2" },"2");
        public static ERank THREE = new ERank(2, "three", new[] { "3" },"3");
        public static ERank FOUR = new ERank(3, "four", new[] { "4" },"4");
        public static ERank FIVE = new ERank(4, "five", new[] { "5" },"5");
        public static ERank SIX = new ERank(5, "six", new[] { "6" },"6");
        public static ERank SEVEN = new ERank(6, "seven", new[] { "7" },"7");
        public static ERank EIGHT = new ERank(7, "eight", new[] { "8" },"8");
        public static ERank NINE = new ERank(8, "nine", new[] { "9" },"9");
        /// <summary>
        /// Ten's icon has two characters, unlike the icons of the other ranks.
        /// </summary>
        public static ERank TEN = new ERank(9, "ten", new[] { "t" },"10");
        public static ERank JACK = new ERank(10, "jack", new[] { "j" }, "J");
        public static ERank QUEEN = new ERank(11, "queen", new[] { "q" },"Q");
        public static ERank KING = new ERank(12, "king", new[] { "k" }, "K");
        string _name;
        string _icon;
        int _value;
        string[] _alias;
        private ERank(int value, string name, string[] alias,string icon)
        {
            _value = value;
            _name = name;
            _alias = alias;
            _icon = icon;
        }
        /// <summary>
        /// Each access starts a fresh iterator, and the order matters because FromValue returns the
        /// first match.
        /// </summary>
        public static IEnumerable<ERank> Values
        {
            get
            {
                yield return ACE;
                yield return TWO;
                yield return THREE;
                yield return FOUR;
                yield return FIVE;
                yield return SIX;
                yield return SEVEN;
                yield return EIGHT;
                yield return NINE;
                yield return TEN;
                yield return JACK;
                yield return QUEEN;
                yield return KING;
            }
        }

        public string Icon => _icon;

        public int Value => _value;

        /// <summary>
        /// This is a linear scan over Values, and a value outside 0–12, such as 13, returns null
        /// instead of throwing.
        /// </summary>
        public static ERank FromValue(int value)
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
