/*
 * Reads a rich text box layout: one 64-bit offset, a count-prefixed array of paragraph-content
 * offsets, and a required 255 end marker.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class RichTextBoxStructure : RplRec
    {
        public long Offset;
        public long[] OffsetsParagraphContent;
        
        protected override void Read( RplReader rr )
        {
            Offset = rr.ReadInt64Value();
            
            int n = rr.ReadInt32Value();
            if ( n < 0 )
                throw new RplParsingException();
            List<long> offsets = new List<long>();
            for (int i = 0; i < n; i++)
                offsets.Add( rr.ReadInt64Value() );
            OffsetsParagraphContent = offsets.ToArray();

            // With n = 2, the reader first takes the offset, the count and two 64-bit offsets, and
            // only then checks this end byte.
            if ( rr.ReadByteValue() != 255 )
                throw new RplParsingException();
        }
    }
}
