/*
 * Exercises the card libraries directly, with no scene. Cards turns short text into ECard lists.
 * The tests then check the index encoding, the sort comparators, the ranking of three- and
 * five-card hands, comparisons between hands, thirteen-card special hands, the three-row check and
 * Hand's per-row ranking.
 */
using System.Collections.Generic;
using System.Linq;
using CardGameCommonLib.Comparator;
using CardGameCommonLib.En;
using ChinesePokerGameLogicLib;
using Xunit;

public class CardLibTests
{
    // "Ah Td 2c" -> cards; ranks A 2..9 T J Q K, suits s c d h (the libraries' own order)
    public static List<ECard> Cards(string text)
    {
        // The index is rank * 4 + suit, in the orders of these strings. "Ah" is 0 * 4 + 3 = 3 and
        // "Td" is 9 * 4 + 2 = 38. Tokens must be two letters from these sets, separated by single
        // spaces.
        return text.Split(' ').Select(t => ECard.FromIndex("A23456789TJQK".IndexOf(t[0]) * 4 + "scdh".IndexOf(t[1]))).ToList();
    }

    static Ranking Rank(string text) => ChinesePokerGameUtils.CalculateRankOfHand(Cards(text)).Ranking;

    [Fact]
    public void CardIndexGroupAndOrders()
    {
        // 47 is 11 * 4 + 3, the Q of hearts. ToString ends with a space.
        ECard card = ECard.FromIndex(47);
        Assert.Same(ERank.QUEEN, card.Rank);
        Assert.Same(ESuit.HEART, card.Suit);
        Assert.Equal(47, card.Index);
        Assert.Equal("Q♥ ", card.ToString());
        // FromIntegerArray keeps the given order.
        Assert.Equal(new[] { 0, 5, 51 }, ECardGroup.FromIntegerArray(new[] { 0, 5, 51 }).Cards.Select(c => c.Index));

        List<ECard> cards = Cards("Ah Kd 2s Kc");
        cards.Sort(new AceHighOderByIndexCompator());
        // Ace-high index order puts A after K, and between equal ranks suit c comes before d.
        Assert.Equal("2s Kc Kd Ah", string.Join(" ", cards.Select(Short)));
        Assert.Equal(0, new AceHighOrderByRankCompator().Compare(cards[1], cards[2]));
        Assert.True(new AceHighOrderByRankCompator().Compare(cards[3], cards[2]) > 0);
        // Ace-low order puts the A below the 2.
        Assert.True(new AceLowOrderByRankCompator().Compare(cards[3], cards[0]) < 0);
    }

    /// <summary>
    /// This is the inverse of Cards. The assertions above show that Rank.Value and Suit.Value index
    /// these strings.
    /// </summary>
    static string Short(ECard c) => "A23456789TJQK"[c.Rank.Value] + "scdh"[c.Suit.Value].ToString();

    [Fact]
    public void RanksEveryThreeAndFiveCardHand()
    {
        Assert.Same(Ranking.THREE_OF_A_KIND, Rank("7s 7h 7d"));
        Assert.Same(Ranking.ONE_PAIR, Rank("7s Kh 7d"));
        Assert.Same(Ranking.HIGH_CARD, Rank("7s Kh 2d"));
        Assert.Same(Ranking.ROYAL_FLUSH, Rank("Ah Kh Qh Jh Th"));
        Assert.Same(Ranking.STRAIGHT_FLUSH, Rank("9h Kh Qh Jh Th"));
        // A-2-3-4-5 counts as a straight flush, but only A-K-Q-J-T is royal.
        Assert.Same(Ranking.STRAIGHT_FLUSH, Rank("Ah 2h 3h 4h 5h"));
        Assert.Same(Ranking.FOUR_OF_A_KIND, Rank("9h 9s 9c 9d Th"));
        Assert.Same(Ranking.FULL_HOUSE, Rank("9h 9s 9c Td Th"));
        Assert.Same(Ranking.FULL_HOUSE, Rank("9h 9s Kc Kd Kh"));
        Assert.Same(Ranking.FLUSH, Rank("2h 9h Kh Th 4h"));
        Assert.Same(Ranking.STRAIGHT, Rank("9h Ks Qh Jh Th"));
        Assert.Same(Ranking.STRAIGHT, Rank("Ah 2s 3h 4h 5h"));
        Assert.Same(Ranking.THREE_OF_A_KIND, Rank("9h 9s 9c 2d Th"));
        Assert.Same(Ranking.TWO_PAIR, Rank("9h 9s 2c 2d Th"));
        Assert.Same(Ranking.ONE_PAIR, Rank("9h 9s 3c 2d Th"));
        Assert.Same(Ranking.HIGH_CARD, Rank("9h 6s 3c 2d Th"));
        // FromValue returns a ranking that carries its Vietnamese name.
        Assert.Equal("Thùng phá sảnh", Ranking.FromValue(Ranking.STRAIGHT_FLUSH.Value).Name);
    }

    [Fact]
    public void ComparesHandsByRankThenHighestCardThenKickers()
    {
        RankOfHand Of(string text) => ChinesePokerGameUtils.CalculateRankOfHand(Cards(text));
        // Two pair beats one pair of aces; rank comes before card height.
        Assert.True(Of("9h 9s 2c 2d Th").CompareTo(Of("As As 3c 2d Th")) > 0);
        // With equal pairs, a K kicker beats a Q kicker. An equal K gives 0 on the next line,
        // whatever the suits.
        Assert.True(Of("8h 8s Kc 2d 3h").CompareTo(Of("8c 8d Qc 2s 3d")) > 0);
        Assert.Equal(0, Of("8h 8s Kc 2d 3h").CompareTo(Of("8c 8d Kd 2s 3d")));
        // A-2-3-4-5 compares above the K-high straight.
        Assert.True(Of("Ah 2s 3h 4h 5h").CompareTo(Of("9h Ks Qh Jh Th")) > 0);
        // A three-card high card loses to a pair of kings.
        Assert.True(Of("Ah Kh Qh").CompareTo(Of("Ks Kd 2h")) < 0);
    }

    [Fact]
    public void ChecksSpecialThirteenCardHands()
    {
        SpecialRanking Special(string text) => ChinesePokerGameUtils.CheckSpecialHand(Cards(text));
        Assert.Same(SpecialRanking.COMPLETED_STRAIGHT, Special("As 2h 3h 4d 5c 6h 7h 8h 9h Th Jh Qh Kh"));
        Assert.Same(SpecialRanking.COMPLETED_STRAIGHT_FLUSH, Special("Ah 2h 3h 4h 5h 6h 7h 8h 9h Th Jh Qh Kh"));
        Assert.Same(SpecialRanking.THIRDTEEN_REDS, Special("Ah 2h 3h 4h 5h 6h 7h 8h 9h Th Jh Qh Qd"));
        Assert.Same(SpecialRanking.THIRDTEEN_BLACKS, Special("As 2s 3s 4s 5s 6s 7s 8s 9s Ts Js Qs Qc"));
        Assert.Same(SpecialRanking.TWELVE_REDS, Special("Ah 2h 3h 4h 5h 6h 7h 8h 9h Th Jh Qc Qd"));
        Assert.Same(SpecialRanking.TWELVE_BLACKS, Special("As 2s 3s 4s 5s 6s 7s 8s 9s Ts Js Qd Qc"));
        Assert.Same(SpecialRanking.SIX_PAIR, Special("2s 2h 3c 3d 4s 4h 5c 5d 6s 6h 7c 7d Ks"));
        // A thirteen-card hand that matches no special ranking gives null.
        Assert.Null(Special("2s 2h 3c 3d 4s 4h 5c 5d 6s 6h 7c 9d Ks"));
    }

    [Fact]
    public void ChecksTheThreeRows()
    {
        // Arguments are passed as back, middle, front.
        SpecialRanking Triple(string back, string middle, string front) => ChinesePokerGameUtils.CheckTripeHand(Cards(back), Cards(middle), Cards(front));
        Assert.Same(SpecialRanking.THREE_FLUSHES, Triple("2h 5h 7h 9h Jh", "2s 5s 7s 9s Js", "2d 5d 7d"));
        Assert.Same(SpecialRanking.THREE_STRAIGHTS, Triple("9h Ks Qh Jh Th", "2s 3s 4d 5s 6s", "As 2d 3c"));
        // Middle two pair beats back one pair, so the hand is bad. In the next line, the front
        // pair of kings beats the middle pair of 2s.
        Assert.Same(SpecialRanking.BAD_HAND, Triple("9h 9s 3c 2d Th", "9c 9d 2s 2h Td", "Ks Qs 3d"));
        Assert.Same(SpecialRanking.BAD_HAND, Triple("9h 9s 9c 2d Th", "9d 8d 2s 2h Td", "Ks Kd 3d"));
        // The rows descend properly, so there is no special result.
        Assert.Null(Triple("9h 9s 9c 2d Th", "8d 8c 2s 2h Td", "Ks Qd 3d"));
    }

    [Fact]
    public void HandRanksItsThreeRows()
    {
        Hand hand = new Hand(Cards("9h 9s 9c 2d Th 8d 8c 2s 2h Td Ks Kd 3d"));
        hand.CalculateRankAll();
        // The first five cards form one row (three 9s), the next five the middle (8s and 2s) and
        // the last three the third row (a pair of kings).
        Assert.Equal("Sám cô, Thú, Đôi", hand.ToString());
        Assert.Null(hand.SpecialRanking);
        Assert.Same(Ranking.TWO_PAIR, hand.Middle.Ranking);
    }
}
