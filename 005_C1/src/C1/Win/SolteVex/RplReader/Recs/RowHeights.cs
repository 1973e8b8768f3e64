/*
 * Reads a count-prefixed table of row entries, each a single-precision height followed by one byte
 * cast to RowFlags.
 */
using System;
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{

    public class RowHeights : RplRec
    {
        public RowInfo[] Items;

        protected override void Read( RplReader rr )
        {
            int n = rr.ReadInt32Value();
            if ( n < 0 )
                throw new RplParsingException();
            List<RowInfo> items = new List<RowInfo>();
            for (int i = 0; i < n; i++)
            {
                RowInfo item = new RowInfo();
                // In every entry the height comes before the flag byte. Swapping the two reads
                // would misalign each later entry.
                item.Height = ((ReaderBase)rr).ReadSingleValue();
                item.Flags  = (RowFlags)rr.ReadByteValue();
                items.Add( item );
            }
            Items = items.ToArray();
        }
    }
}
