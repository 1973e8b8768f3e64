/*
 * Reads a paragraph: a required properties child record tagged 15, a count-prefixed list of 64-bit
 * offsets, and a closing 255 byte.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class Paragraph : RplRec
    {
        public ParagraphProperties Properties;
        public long[] Offsets;
        
        protected override void Read( RplReader rr )
        {
            // The tag byte 15 is consumed here, so ParagraphProperties.ReadRec starts right after
            // it.
            if ( rr.ReadByteValue() != 15 )
                throw new RplParsingException( Strings.RplReaderInvalidChildRecord, 
                    15 );
    
            Properties = new ParagraphProperties();
            Properties.ReadRec( rr );
            
            int n = rr.ReadInt32Value();
            if ( n < 0 )
                throw new RplParsingException();
            List<long> offsets = new List<long>();
            for (int i = 0; i < n; i++)
                offsets.Add( rr.ReadInt64Value() );
            Offsets = offsets.ToArray();
            
            // The 255 terminator must come directly after the offsets, and any other byte fails
            // the record.
            if ( rr.ReadByteValue() != 255 )
                throw new RplParsingException();
        }
    }
}
