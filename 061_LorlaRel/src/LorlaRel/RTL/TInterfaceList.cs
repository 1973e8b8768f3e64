
/*
 * Holds one shared TListEx value, reachable from anywhere in this assembly.
 */
namespace LorlaRel.RTL
{
    internal static class TInterfaceList
    {
        public static TListEx Value;
    }
}
