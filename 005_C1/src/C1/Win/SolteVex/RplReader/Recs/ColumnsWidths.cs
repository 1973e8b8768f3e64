/*
 * Reads a count-prefixed table of column entries, each a single-precision width followed by one
 * byte taken as the fixed flag.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class ColumnsWidths : RplRec
    {
        public ColumnInfo[] Items;
    
        protected override void Read( RplReader rr )
        {
            int n = rr.ReadInt32Value();
            if ( n < 0 )
                throw new RplParsingException();
            List<ColumnInfo> items = new List<ColumnInfo>();
            for (int i = 0; i < n; i++)
            {
                ColumnInfo item = new ColumnInfo();
                // The cast reaches ReadSingleValue on the reader's base type. The width must be
                // read before the flag byte to keep the stream aligned.
                item.Width  = ((ReaderBase)rr).ReadSingleValue();
                item.Fixed  = (ByteBool)rr.ReadByteValue();
                items.Add( item );
            }
            Items = items.ToArray();
        }
    }
}
