namespace Internal
{
    using System.Drawing;


    /// <summary>
    ///   Helper routines for hydrologic analysis.
    /// </summary>
    internal class HydrologyUtils
    {
        /// <summary>
        ///   Determines value is the power of two.
        /// </summary>
        /// <param name="_x">
        ///   number to check
        /// </param>
        public static bool IsPowerOfTwo( int _x )
        {
            // Values outside 0..128 are rejected first, so only single-bit codes 1..128 count,
            // which is the range of the eight direction codes.
            if ( _x < 0 || _x > 128 )
                return false;

            // Zero is excluded explicitly, because 0 & -1 == 0 would otherwise pass the bit test.
            return ( _x != 0 ) && ( ( _x & ( _x - 1 ) ) == 0 );
        }

        /// <summary>
        ///   Determines neighbour index.
        /// </summary>
        /// <param name="_key">
        ///   values to check
        /// </param>

        public static int NeighbourIndex( int _key )
        {
            // Returns -1 when _key matches none of the eight entries in wSe.
            int Result = -1;
            int N;

            N = 7;

            // The loop does not stop at the first match, so with duplicate codes the last matching
            // index wins.
            for ( int I = 0; I <= N; I++ )
            {
                if ( _key == LorlaRel.RENNORIX.__Global.wSe[I] )
                    Result = I;
            }

            return Result;
        }

        /// <summary>
        ///   Retrieve pixel size of a layer.
        /// </summary>
        /// <param name="_layer">
        ///   layer
        /// </param>
        public static LorlaRel.RENNORIX.DRAROVEL_Point PixelSize(
          LorlaRel.RENNORIX.DRAROVEL_LayerPixel _layer
          )
        {
            LorlaRel.RENNORIX.DRAROVEL_Extent extent = _layer.Extent;
            // The extent span is divided by the pixel count. Example: XMin 0, XMax 1000, BitWidth
            // 500 gives an X size of 2.
            LorlaRel.RENNORIX.DRAROVEL_Point Result = LorlaRel.RENNORIX.__Global.GisPoint(
              ( ( extent.XMax - _layer.Extent.XMin ) / _layer.BitWidth ),
              ( ( _layer.Extent.YMax - _layer.Extent.YMin ) / _layer.BitHeight )
              );

            return Result;
        }

        /// <summary>
        ///   Retrieve neighbour cell coordinates.
        /// </summary>
        /// <param name="_x">
        ///   cell's horizontal coordinate
        /// </param>
        /// <param name="_y">
        ///   cell's vertical coordinate
        /// </param>
        /// <param name="_index">
        ///   neigbour index [0..7]
        /// </param>
        /// <param name="_row">
        ///   neigbour cell's horizontal coordinate
        /// </param>
        /// <param name="_col">
        ///   neigbour cell's vertical coordinate
        /// </param>
        public static void NeighbourCell(
          int _x, int _y, int _index,
          ref int _row, ref int _col
          )
        {

            // _col is taken from _y plus ySB, and _row from _x plus ISi; the index must be 0..7 or
            // the lookup will throw.
            _col = _y + LorlaRel.RENNORIX.__Global.ySB[ _index ];
            _row = _x + LorlaRel.RENNORIX.__Global.ISi[ _index ];

        }

        /// <summary>
        ///   Retrieve neighbour direction code for an index.
        /// </summary>
        /// <param name="_key">
        ///   values to check
        /// </param>

        public static int NeighbourCode( int _key )
        {
            int Result;

            // Indexes outside 0..7 give -1 instead of an out-of-range lookup.
            if ( _key < 0 || _key > 7 )
                return -1;

            Result = LorlaRel.RENNORIX.__Global.wSe[ _key ];

            return Result;
        }

        /// <summary>
        ///   Inverse neighbour direction code.
        /// </summary>
        /// <param name="_index">
        ///   index
        /// </param>
        public static int InverseCode(
          int _index
          )
        {
            // Only single-bit codes 1..128 are inverted; anything else returns -1.
            if ( !IsPowerOfTwo( _index ) )
                return -1;

            // Multiplying or dividing by 16 shifts the bit four places. Example: 1 becomes 16, 128
            // becomes 8, 4 becomes 64.
            if ( _index < 16 )
                return _index * 16;

            return _index / 16;
        }

        /// <summary>
        ///    Queue check for emptyness.
        /// </summary>
        /// <param name="_queue">
        ///   queue to use
        /// </param>
        public static bool IsQueueEmpty(
          LorlaRel.RTL.TQueue<System.Drawing.Point> _queue
       )
        {
            return _queue.Count == 0;
        }

        /// <summary>
        ///    Queue check for emptyness.
        /// </summary>
        /// <param name="_queue">
        ///   queue to use
        /// </param>
        public static bool IsQueueEmpty(
          LorlaRel.RTL.TQueue<LorlaRel.RENNORIX.DRAROVEL_Point3DInt> _queue
       )
        {
            return _queue.Count == 0;
        }

        /// <summary>
        ///   Default constructor.
        /// </summary>
        /// <summary>
        /// Key of a cell for the dictionaries of visited and pending cells: the row in the high
        /// and the column in the low 32 bits.
        /// </summary>
        public static ulong CellKey( int _row, int _col )
        {
            return ( (ulong)(uint)_row << 32 ) | (uint)_col;
        }

        /// <summary>
        /// Cell of a key made by CellKey, as a point with the column in X and the row in Y.
        /// </summary>
        public static Point KeyCell( ulong _key )
        {
            return new Point( (int)(uint)( _key & 0xFFFFFFFFUL ), (int)(uint)( _key >> 32 ) );
        }

        public HydrologyUtils(
          )
            : base()
        {
        }
    }
}
