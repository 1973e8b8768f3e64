/*
 * Plain value type that pairs a 16-bit Token with a 32-bit integer Value.
 */
namespace LorlaRel.RENNORIX
{
    public struct T_Command
    {
        public short Token    ;
        public int   Value    ;
    }

}
