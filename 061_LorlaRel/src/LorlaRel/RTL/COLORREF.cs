
/*
 * Holds one process-wide unsigned integer, starting at zero until assigned.
 */
namespace LorlaRel.RTL
{
    internal static class COLORREF
    {
        public static uint Value;
    }
}
