
/*
 * Holds one shared object reference, null until assigned; value types are boxed.
 */
namespace LorlaRel.RTL
{
    internal static class OleVariant
    {
        public static object Value;
    }
}
