// Stand-in for the Facebook SDK's namespace: the scripts only name it in a `using` line (Common.cs).
namespace Facebook
{
    internal static class FacebookSdkStandIn
    {
    }
}
