/*
 * Reads a count-prefixed list of action-with-map records from the reader into the Items array,
 * each record introduced by its own tag byte.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class ActionImageMapAreas : RplRec
    {
        public const byte c_ActionInfoWithMaps = 0x07;
        public ActionInfoWithMaps[] Items;

        protected override void Read( RplReader rr )
        {
            int n = rr.ReadInt32Value();
            // A negative count is rejected, and a count of zero yields an empty Items array.
            if ( n < 0 )
                throw new RplParsingException();
            List<ActionInfoWithMaps> items = new List<ActionInfoWithMaps>();
            for (int i = 0; i < n; i++)
            {
                // Every element must start with tag 0x07, or parsing fails with an error naming
                // this record type. The tag is consumed here, before the item reads its own body.
                if ( rr.ReadByteValue() != c_ActionInfoWithMaps )
                    throw new RplParsingException( Strings.RplReaderInvalidRplRecord, 
                        GetType().Name );
    
                ActionInfoWithMaps item = new ActionInfoWithMaps();
                item.ReadRec( rr );
                items.Add( item );
            }
            Items = items.ToArray();
        }
    }
}
