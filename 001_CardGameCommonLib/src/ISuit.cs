/*
 * The contract a suit supplies to Card: a display icon and an integer value.
 */
namespace CardGameCommonLib
{
    public interface ISuit
    {
        string Icon { get; }
        int Value { get; }
        
    }
}
