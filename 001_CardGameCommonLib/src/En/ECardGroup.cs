/*
 * Holds a list of ECard built from card objects or from indexes in 0–51, converted in order with
 * duplicates kept.
 */
using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    public class ECardGroup
    {
        List<ECard> _cards;
        public ECardGroup(List<ECard> cards)
        {
            // Copying keeps later changes to the caller's list out of the group, but Cards exposes
            // this copy directly.
            _cards = new List<ECard>(cards);
        }
        public List<ECard> Cards => _cards;
        public static ECardGroup FromIntegerArray(int[] cardsIndex)
        {
            var list = new List<ECard>();
            foreach( var index in cardsIndex)
            {
                list.Add(ECard.FromIndex(index));
            }
            return new ECardGroup(list);
        }
    }
}
