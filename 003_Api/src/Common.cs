/*
 * Declares an empty public class Common with no members or behavior.
 */
using Facebook;
public class Common
{

}
