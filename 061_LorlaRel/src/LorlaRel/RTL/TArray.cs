
/*
 * Each distinct T gets its own separate array field, starting null.
 */
namespace LorlaRel.RTL
{
    internal static class TArray<T>
    {
        public static T[] Value;
    }
}
