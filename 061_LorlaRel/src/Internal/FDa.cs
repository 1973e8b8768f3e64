/*
 * Reads one object's list of handles from a bit buffer into objects once setupbase succeeds. The
 * version t, the stored count and the inherited EMode and BackPaperFlags decide how many handles
 * are read. Only main handles that resolve to a nonzero value are kept, in read order.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class FDa : yDu  {

        public FDa(
        ) {
            objects = new LorlaRel.RTL.TList<ulong>()  ;
            clear();
        }

        internal override bool setup(
           Internal.Vl0 t,
           Internal.Cly objBuffer,
           uint b = 0
        )
        {
            int edgesnum = 0 ;
            bool result  = setupbase(t, objBuffer, null, b);
            if (!result) return result ;
            int num  = objBuffer.getBitLong();
            // A count larger than getDataSize (SizeBits minus the stream position) cannot fit in
            // what is left, so setup returns false before reading any handle.
            if (num > objBuffer.getDataSize()) return false ;
            if (EMode == 68 && LorlaRel.RENNORIX.__Global.cTz(t, Internal.Vl0.R2000  )) {
                edgesnum = objBuffer.getByte();
            }

            if (LorlaRel.RENNORIX.__Global.cTz(t, Internal.Vl0.R2007 ))
            {
                int readerrors  = objBuffer.getOneBit();
            }
            Internal.Ulj b0 = objBuffer.getHandle();
            if (BackPaperFlags!=1)
            {
                Internal.Ulj b1 = objBuffer.getHandle();
            }


            if (EMode==48 || EMode==56)
            {
                // In these modes the loop reads two handles beyond the stored count, so num 3
                // gives five passes.
                num+= 2 ;
            }

            {
                int x1 = num -1 ;
                for (int i = 0; i <= x1; i ++ ) {
                    // getHandleOffs resolves relative forms against pEnt. With pEnt 0x20, form 0xA
                    // with val 3 gives 0x23, and form 0x8 gives 0x1F.
                    b0 = objBuffer.getHandleOffs(pEnt );
                    if (b0.val !=0 )
                        objects.Add(b0.val );
                }
            }
            {
                int x2 = edgesnum - 1 ;
                for (int i = 0; i <= x2; i ++ ) {
                    // Edge handles are read only to move the buffer past them, and their values
                    // are dropped.
                    b0 = objBuffer.getHandleOffs(pEnt );
                }
            }
            // The result is what objBuffer.Eof() reports after every handle has been read.
            result= objBuffer.Eof() ;
            return result;
        }

        internal override void clear (
        )
        {
        }

        public LorlaRel.RTL.TList<ulong> objects;
    }
}
