/*
 * Reads a count-prefixed list of member definitions, each tagged 0x10, into Items.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class TablixRowColMembersDef : RplRec
    {
        public const byte c_TablixMemberDef = 0x10;
        public TablixMemberDef[] Items;

        protected override void Read( RplReader rr )
        {
            int n = rr.ReadInt32Value();
            // A negative count fails here, and a zero count gives an empty array.
            if ( n < 0 )
                throw new RplParsingException();
            List<TablixMemberDef> items = new List<TablixMemberDef>();
            for (int i = 0; i < n; i++)
            {
                byte t = rr.ReadByteValue();
                // A wrong tag fails with the offending byte in the error. The tag just read is
                // stored as RecType on the new item before the item reads its own body from the
                // stream.
                if ( t != c_TablixMemberDef )
                    throw new RplParsingException( Strings.RplReaderInvalidChildRecord, t );

                TablixMemberDef item = new TablixMemberDef{ RecType = t };
                item.ReadRec( rr );
                items.Add( item );
            }
            Items = items.ToArray();
        }
    }
}
