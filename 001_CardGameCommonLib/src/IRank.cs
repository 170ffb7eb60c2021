/*
 * The contract a rank supplies to Card: a display icon and an integer value.
 */
namespace CardGameCommonLib
{
    public interface IRank
    {
        string Icon { get;}
        int Value { get;}
    }
}
