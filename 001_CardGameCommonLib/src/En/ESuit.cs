/*
 * Defines four suits as fixed instances: spade 0, club 1, diamond 2 and heart 3, each with a
 * display icon. Within equal ranks this value order breaks ties in ECard.Index.
 */
using System.Collections;
using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    public class ESuit : ISuit
    {
        public static ESuit SPADE = new ESuit(0, new[] { "s", "spade"}, "♠");
        public static ESuit CLUB = new ESuit(1, new[] { "c", "club"}, "♣");
        public static ESuit DIAMOND = new ESuit(2, new[] { "d", "diamond"},"♦");
        public static ESuit HEART = new ESuit(3, new[] { "h", "heart" }, "♥ ");
        string _name;
        string _icon;
        int _value;
        string[] _alias;
        private ESuit(int value,string[] alias,string icon)
        {
            _value = value;
            _alias = alias;
            _icon = icon;
        }
        /// <summary>
        /// Yields the suits in ascending value order.
        /// </summary>
        public static IEnumerable<ESuit> Values
        {
            get
            {
                yield return SPADE;
                yield return CLUB;
                yield return DIAMOND;
                yield return HEART;
            }
        }

        public string Icon => _icon;

        public int Value => _value;

        /// <summary>
        /// Scans Values in order, and any value outside 0–3 returns null, including the negative
        /// remainder that FromIndex gets from a negative index.
        /// </summary>
        public static ESuit FromValue(int value)
        {
            foreach( var en in Values)
            {
                if (en.Value == value)
                    return en;
            }
            return null;
        }
    }
}
