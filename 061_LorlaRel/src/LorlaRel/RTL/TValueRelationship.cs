
/*
 * Holds one shared 16-bit integer, starting at zero until code assigns.
 */
namespace LorlaRel.RTL
{
    internal static class TValueRelationship
    {
        public static short Value;
    }
}
