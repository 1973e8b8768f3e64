/*
 * Reads a body row: its index, then cells tagged 13, until a 255 terminator or the end of the
 * stream.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class TablixBodyRow : RplRec
    {
        public static byte c_TablixBodyCell = 13;
        public long RecOffset;
        public int RowIndex;
        public List<TablixBodyCell> Cells = new List<TablixBodyCell>();
        
        protected override void Read( RplReader rr )
        {
            // This is taken before any read, so RecOffset points one byte before the row index, at
            // the byte just before this record's body.
            RecOffset = rr.Offset - 1;
            RowIndex = rr.ReadInt32Value();

            while ( !rr.Eof )
            {
                byte t = rr.ReadByteValue();
                if ( t == 255 )
                    break;
    
                // Any tag other than 13 or 255 fails. The tag is set on the cell before it reads
                // its body.
                if ( t != c_TablixBodyCell )
                    throw new RplParsingException();
    
                TablixBodyCell kid = new TablixBodyCell();
                kid.RecType = c_TablixBodyCell;
                kid.ReadRec( rr );
    
                Cells.Add( kid );
            }
        }
    }
}
