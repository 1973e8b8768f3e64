/*
 * Reads a raw byte block whose length is given by a preceding 32-bit count, and rejects a negative
 * length.
 */
namespace C1.Win.SolteVex.RplReader.Recs
{
    public class DynamicImageData : RplRec
    {
        public byte[] Data;

        protected override void Read( RplReader rr )
        {
            int n = rr.ReadInt32Value();
            if ( n < 0 )
                throw new RplParsingException();
            Data = rr.ReadBytes( n );
        }
    }
}
