/*
 * Reads a count-prefixed sequence of image-map areas, each reading its own record, and appends
 * them to Items.
 */
using System.Collections.Generic;

namespace C1.Win.SolteVex.RplReader.Recs
{
    public class ImageMapAreas : RplRec
    {
        public List<ImageMapArea> Items = new List<ImageMapArea>();
        
        protected override void Read( RplReader rr )
        {
            int n = rr.ReadInt32Value();
            // A zero or negative count adds nothing to Items.
            for (int i = 0; i < n; i++)
            {
                ImageMapArea a = new ImageMapArea();
                a.ReadRec( rr );
                Items.Add( a );
            }
        }
    }
}
