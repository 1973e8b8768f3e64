/*
 * Holds the header of a spatial index file: a primitive count, a bounding box given by minimum and
 * maximum x and y, and a node count. GetRecordSize returns -1, which VPFInputStream treats as
 * records without a fixed length.
 */
using System ;
using System.Windows.Forms ;
using System.Runtime.CompilerServices ;
using System.Security.Cryptography ;
using System.Management ;
using ADODB ;
using ADOX ;
using PBYTE = System.Byte[] ;
using PPBYTE = System.Byte[][] ;
using PPPBYTE = System.Byte[][][] ;
using PPPPBYTE = System.Byte[][][][] ;
using TObject = System.Object;



namespace LorlaRel.RENNORIX
{
	internal class SpatialIndexHeader : VPFHeader
	{
      internal int FnumPrims;
      internal double Fxmin;
      internal double Fymin;
      internal double Fxmax;
      internal double Fymax;
      internal int FnumNodes;
		public SpatialIndexHeader(int _numPrims, double _xmin, double _ymin, double _xmax, double _ymax, int _numNodes)
		{
			FnumPrims = _numPrims;
			Fxmin = _xmin;
			Fymin = _ymin;
			Fxmax = _xmax;
			Fymax = _ymax;
			FnumNodes = _numNodes;
			return;
		}
        public override int GetLength()
        {
            // The header is six four-byte values read by SpatialIndexInputStream, two integers and
            // four coordinates, so 6 × 4 = 24 bytes.
            int result = 24;
            return result;
        }
        public override int GetRecordSize()
        {
            // A negative size makes the VPFInputStream constructor open a variable index file next
            // to the data file.
            int result = -1;
            return result;
        }
	}
}
