/*
 * Base record for the typed entries. The constructor zeroes the shared fields and sets Kind to
 * Kl5.None, and subclass constructors then replace Kind by calling their clear override. The base
 * setup reads nothing and returns false. The base clear resets only CommonEntFields, and most
 * overrides call it as their last step.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal partial class yDu  {

        public yDu(
        ) {
            Kind            = Internal.Kl5.None;
            CommonEntFields = 0;
            BackPaperFlags  = 0;
            Color           = 0;
            PersistentId    = 0;
        }

        internal virtual bool setup(
           Internal.Vl0 t,
           Internal.Cly objBuffer,
           uint b = 0
        )
        {
            yDu self = this ;
            bool result = false ;
            return result;
        }

        internal virtual void clear (
        )
        {
            CommonEntFields = 0 ;
        }

        public Kl5 Kind;
        public ulong pEnt;
        public ulong PersistentId;
        public int CommonEntFields;
        protected short EMode ;
        protected byte BackPaperFlags ;
        protected int Color ;
        protected uint extr ;
        public string ReferenceString;
    }
}
