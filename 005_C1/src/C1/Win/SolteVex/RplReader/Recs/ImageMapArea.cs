/*
 * Reads one image-map area: a shape byte, a count-prefixed list of float coordinates, then one
 * optional tagged tooltip or a 255 end byte.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class ImageMapArea : RplRec
    {
        public ShapeType ShapeType;
        public float[] Coordinates;
        public string ToolTip;
        
        protected override void Read( RplReader rr )
        {
            ShapeType = (ShapeType)rr.ReadByteValue();
            int n = rr.ReadInt32Value();
            if ( n < 0 )
                throw new RplParsingException();
            List<float> coords = new List<float>();
            for ( int i = 0; i < n; i++ )
                coords.Add( ((ReaderBase)rr).ReadSingleValue() );
            Coordinates = coords.ToArray();

            // Only one optional property follows the coordinates. A 255 means none and leaves
            // ToolTip null, a 5 means a prefixed tooltip string follows, and any other byte fails.
            // Nothing is read after the tooltip.
            byte t = rr.ReadByteValue();
            if ( t == 255 )
                return;
    
            switch ( t )
            {
            case 5:
                ToolTip = rr.ReadPrefixedString();
                break;
            default:
                throw new RplParsingException( Strings.RplReaderInvalidRplRecord, 
                    GetType().Name );
            }
        }
    }
}
