/*
 * Record of kind Kl5.AppId whose setup reads ReferenceString after setupbase. The string comes
 * from objBuffer, or, for versions where cTz(t, R2007) holds, from a copy that has its own stream
 * and bit position.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class wD9 : yDu  {

        public wD9(
        ) {
            clear();
        }

        internal override bool setup(
           Internal.Vl0 t,
           Internal.Cly objBuffer,
           uint b = 0
        )
        {
            bool result;
            Internal.Cly strBuffer ;
            // The copy is made on every call and passed to FreeObject in the finally block, so the
            // early return after a failed setupbase also hands it over.
            Cly tmp_strBuffer= new Cly(objBuffer);
            try {
                strBuffer = objBuffer;
                if (LorlaRel.RENNORIX.__Global.cTz(t, Internal.Vl0.R2007 )) strBuffer = tmp_strBuffer;
                result = setupbase(t, objBuffer, strBuffer, b);
                if (!result) return result ;
                ReferenceString = strBuffer.getTV(t, false);
                result = objBuffer.Eof() ;
            } finally {
                object obj = tmp_strBuffer ;
                LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            }
            return result;
        }

        internal override void clear (
        )
        {
            Kind = Internal.Kl5.AppId ;
            base.clear();
        }
    }
}
