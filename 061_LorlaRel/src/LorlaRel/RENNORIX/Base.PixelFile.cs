using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.InteropServices;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   LorlaRel Layer Pixel Lock.
	/// </summary>
	public class DRAROVEL_LayerPixelLock: DRAROVEL_Object
	{
		internal  float[][]          grd ;
		internal  int[]              bmap ;
		internal  float[][]          band;
		/// <summary>
		/// BandNo tells which band the band array currently holds.
		/// </summary>
		internal  int                bandno  ;
		internal  DRAROVEL_Extent        extent;
		internal  Rectangle          bounds ;
		internal  DRAROVEL_CSCoordinateSystem  cs;
		internal  DRAROVEL_Point         cs_cell_size;
		internal  bool               writable      ;
		internal  bool               tiled           ;
		/// <summary>
		/// The tile fields are meaningful only when the tiled flag is set.
		/// </summary>
		internal  DRAROVEL_Tile          tile_info;
		internal  DRAROVEL_LayerPixel    parent     ;
		/// <summary>
		/// The bitmap width is the row stride used by BitmapPos.
		/// </summary>
		internal  int                bitmap_width;
		internal  int                bitmap_height;

		/// <summary>
		///   Creates a new instance of object.
		/// </summary>
		public DRAROVEL_LayerPixelLock()
		{
			parent = null                         ;
			grd    = null                         ;
			bmap   = null                         ;
			band   = null                         ;
			bandno = 0                            ;
			// A freshly built lock has a zero extent and a zero cell size. The conversion methods
			// give meaningful results only after these are filled.
			extent = __Global.GisExtent(0,0,0,0);
			bounds = LorlaRel.RTL.__Global.Rect(0,0,0,0)     ;
			cs     = null                         ;
			// Cell size holds the map width (X) and height (Y) of one pixel. Every conversion in
			// this class multiplies or divides by it.
			cs_cell_size = __Global.GisPoint(0,0) ;
			writable     = false                   ;
			tiled        = false                   ;
			tile_info.Level  = 0                   ;
			tile_info.Column = 0                   ;
			tile_info.Row    = 0                   ;
			bitmap_width  = 0                      ;
			bitmap_height = 0                      ;
		}

		/// <summary>
		///   Creates a new instance of object.
		/// </summary>
		/// <param name="_parent">parent layer of the lock object</param>
		public DRAROVEL_LayerPixelLock( DRAROVEL_LayerPixel _parent ) : this()
		{
			parent = _parent       ;
		}

		/// <summary>
		///   Get a grid array cell position according to a given coordinates.
		///   Note that a grid array is always considered as one - no multiband
		///   support is in affect.
		///   Bitmap array is a one-dimensional array of pixels across the bitmap,
		///   starting from upper left position. Position relative to the upper left corner.
		/// </summary>
		/// <param name="_x">X image coordinate.</param>
		/// <param name="_y">Y image coordinate.</param>
		/// <returns>
		///   Position in array from 0 to Width*Height-1.
		///   Returns 0 if invalid coordinates passed.
		/// </returns>
		public int BitmapPos(
			int _x, int _y
		)
		{
			int xx, yy ;
			int res    ;
			res  = 0 ;
            // Negative positions yield 0, the same value as the upper-left pixel, so callers
            // cannot tell an invalid position from the first cell by the result alone.
            if (_x < 0 || _y < 0) return res;
			if ( bmap == null ) return res ;
			xx = _x ;
			yy = _y ;
			// A column at or past the bitmap width is treated as a layer column and shifted by the
			// lock's left bound. For example, with width 100 and bounds.Left 200, x = 250 becomes
			// 50. A column already below the width is used unchanged.
			if ( xx >= bitmap_width  ) xx -= bounds.Left;
			// Rows follow the same rule against the bitmap height and the lock's top bound.
			if ( yy >= bitmap_height ) yy -= bounds.Top ;
			// The array is row-major from the upper-left corner, so the index is row times width
			// plus column. With width 100, row 2 and column 50 give 250.
			res  = yy * bitmap_width + xx ;

			return res;
		}

		/// <summary>
		///   Get a row and column of pixel according to a given point
		///   in map coordinate system.
		/// </summary>
		/// <param name="_ptg">point in vector layer's coordinate system</param>
		/// <param name="_cs"> coordinate system of a point</param>
		/// <returns>
		///   row and column
		/// </returns>
		public Point MapToRaster(
			DRAROVEL_Point                 _ptg    ,
			DRAROVEL_CSCoordinateSystem    _cs
		)
		{
			DRAROVEL_Point pt;

			// The point is reprojected only when both systems have a positive EPSG code. Otherwise
			// it is assumed to be in the lock's system already.
			if ( (_cs != null) && (_cs.EPSG > 0) &&
			     (cs  != null) && (cs.EPSG  > 0) ){
				pt = _cs.ToCS( cs, _ptg );
			}
			else
				pt = _ptg;

			// The column counts cells from the left edge. The row counts down from the top edge,
			// because row numbers grow southwards while map Y grows northwards.
			Point ptr = LorlaRel.RTL.__Global.Point(
				__Global.Eqz      ( pt.X - extent.XMin, cs_cell_size.X),
				__Global.Eqz      (extent.YMax - pt.Y , cs_cell_size.Y)
			);

			return ptr;
		}

		/// <summary>
		///   Get point in map coordinate system according to a given pt
		///   (row and column).
		/// </summary>
		/// <param name="_pt">reference to a pixel scan</param>
		/// <param name="_cs"> coordinate system of a point</param>
		/// <returns>
		///   coordinate
		/// </returns>
		public DRAROVEL_Point RasterToMap(
			Point                      _pt,
			DRAROVEL_CSCoordinateSystem    _cs
		)
		{
			DRAROVEL_Point pt;

			// Adding 0.5 returns the cell's centre rather than its upper-left corner. For example,
			// with XMin 1000, a cell width of 10 and column 3, X is 1000 + 3.5 × 10 = 1035.
			pt = __Global.GisPoint(
				extent.XMin + (_pt.X + 0.5) * cs_cell_size.X  ,
				extent.YMax - (_pt.Y + 0.5) * cs_cell_size.Y
			);

			// The result is converted back into the caller's system only under the same EPSG
			// condition used by MapToRaster.
			if ( (_cs != null) && (_cs.EPSG > 0) &&
					 (cs  != null) && (cs.EPSG  > 0) )
				pt = _cs.FromCS( cs, pt );

			DRAROVEL_Point res = pt;

			return res;
		}

		/// <summary>
		///   Get a rectangle according to raster for a given extent.
		/// </summary>
		/// <param name="_ext">reference to a pixel scan</param>
		/// <param name="_cs"> coordinate system of a point</param>
		/// <returns>
		///   rectangle
		/// </returns>
		public Rectangle MapToRasterRect(
			DRAROVEL_Extent                _ext     ,
			DRAROVEL_CSCoordinateSystem    _cs
		)
		{
			DRAROVEL_Extent ext;

			// The EPSG rule matches MapToRaster, so an extent without a usable system is taken as
			// already being in the lock's system.
			if ( (_cs != null) && (_cs.EPSG > 0) &&
			     (cs  != null) && (cs.EPSG  > 0) ){
				ext = _cs.ExtentToCS( cs, _ext );
			}
			else
				ext = _ext;

			// Clipping to the lock extent first keeps the resulting rectangle within the lock's
			// cells. It also means an extent partly outside the lock covers only the overlapping
			// part.
			ext = __Global.GisCommonExtent( ext, extent );

			// The arguments are left, top, right and bottom cells. Top comes from the distance
			// below YMax and bottom from the distance down to YMin, so the Y axis is flipped.
			Rectangle bnds = LorlaRel.RTL.__Global.Rect(
				__Global.Eqz      (ext.XMin - extent.XMin, cs_cell_size.X ),
				__Global.Eqz      (extent.YMax - ext.YMax, cs_cell_size.Y ),
				__Global.BNb      (ext.XMax - extent.XMin, cs_cell_size.X) - 1,
				__Global.BNb      (extent.YMax - ext.YMin, cs_cell_size.Y) - 1
			);

			return bnds;
		}

		/// <summary>
		///   Get a extent according to raster for a given rectangle.
		/// </summary>
		/// <param name="_rct">reference to a row and column</param>
		/// <param name="_cs"> coordinate system of a rectangle</param>
		/// <returns>
		///   extent
		/// </returns>
		public DRAROVEL_Extent RasterToMapRect(
			Rectangle                  _rct      ,
			DRAROVEL_CSCoordinateSystem    _cs
		)
		{
			DRAROVEL_Extent ext;

			// Unlike RasterToMap, this uses cell edges rather than centres. Bottom maps to YMin
			// and Top maps to YMax. For example, with YMax 5000, a cell height of 10, Top 2 and
			// Bottom 6, Y runs from 4940 to 4980.
			ext = __Global.GisExtent(
				extent.XMin + _rct.Left   * cs_cell_size.X ,
				extent.YMax - _rct.Bottom * cs_cell_size.Y ,
				extent.XMin + _rct.Right  * cs_cell_size.X ,
				extent.YMax - _rct.Top    * cs_cell_size.Y
			);

			// The result is returned in the caller's system only when both systems have a positive
			// EPSG code.
			if ( (_cs != null) && (_cs.EPSG > 0) &&
					 (cs  != null) && (cs.EPSG  > 0) )
				ext = _cs.ExtentFromCS( cs, ext );

			DRAROVEL_Extent res = ext;

			return res;
		}

		///<value>
		///  Parent object. Read-only.
		/// </value>
		public DRAROVEL_LayerPixel Parent  {
			get {
				return parent;
			}
		}

		/// <value>
		///   Two-dimensional array of pixels. Read-only.
		///   Size of array it is width x height, first is a column, second is a row.
		///   First array position is on left upper corner.
		///   An array for WorldGrid is equal to grid origin.
		///   Complex pixel (eg. RGB ) is dispersed among different layers (3 layers
		///   are in use. In such case this array is null.
		/// </value>
		public float[][] Grid {
			get {
				return grd;
			}
		}

		/// <value>
		///   One-dimensional array of pixels. Read-only.
		///   Has a size width x height. First position is on left upper corner.
		///   Null for WorldGird.
		/// </value>
		public int[] Bitmap {
			get {
				return bmap;
			}
		}

		/// <value>
		///   Two-dimensional array of bands. Read-only.
		///   Size of array it is width x height, first is a column, second is a row.
		///   First array position is on left upper corner.
		///   Only for non-tiled DEMs.
		/// </value>
		public float[][] Band {
			get {
				return band;
			}
		}

		/// <value>
		///   Currently read band. Read-only.
		///   Only for non-tiled DEMs.
		/// </value>
		public int BandNo {
			get {
				return bandno;
			}
		}

		/// <value>
		///   Extent of lock. Read-only.
		/// </value>
		public DRAROVEL_Extent Extent {
			get {
				return extent;
			}
		}

		/// <value>
		///   Row and column boundaries of lock. Read-only.
		/// </value>
		public	Rectangle Bounds {
			get {
				return bounds;
			}
		}

		/// <value>
		///   Coordinate system of the Lock. Read-only.
		/// </value>
		public DRAROVEL_CSCoordinateSystem CS {
			get {
				return cs;
			}
		}

		/// <value>
		///   Size of one cell. Read-only.
		/// </value>
		public DRAROVEL_Point PixelSize {
			get {
				return cs_cell_size;
			}
		}

		/// <value>
		///   Is lock writable. Read-only
		/// </value>
		public bool Writable {
			get {
				return writable ;
			}
		}

		/// <value>
		///  Is lock based on a tiled layer (true) or not (false). Read-only.
		/// </value>
		public bool IsTiled {
			get {
				return tiled ;
			}
		}

		/// <value>
		///  Information about a tile. Read-only.
		///  Valid only for a tiled lock.
		/// </value>
		public DRAROVEL_Tile TileInfo {
			get {
				return tile_info ;
			}
		}

	}


	/// <summary>
	///   Information about a single pixel. Filled by Locate(.).
	/// </summary>
	public class DRAROVEL_PixelItem {
        internal DRAROVEL_Point      center ;
        internal DRAROVEL_Extent     extent ;
        /// <summary>
        /// This value is filled only by the DEM profiler's Locate. Other callers leave it at 0.
        /// </summary>
        internal double          distance;
        internal bool            writable;

		/// <summary>
		///   Color of a pixel.
		/// </summary>
		public DRAROVEL_Color        Color  ;

		/// <summary>
		///   Value of a pixel.
		/// </summary>
		public float             Value  ;

		/// <summary>
		///   Bands of a pixel. Only for multiband grid or RGB bitmap,
		///   otherwise null.
		/// </summary>
		public float []          Bands  ;

		/// <value>
		///  Center of a pixel. Read-only.
		/// </value>
		public DRAROVEL_Point Center {
            get {
                return center;
            }
		}

		/// <value>
		///  Extent of a pixel. Read-only.
		/// </value>
		public DRAROVEL_Extent Extent {
			get {
                return extent;
			}
		}

		/// <value>
		///  Distance from locator position. Updated only for Locate
		///  of DRAROVEL_UtilsDEMProfiler. Read-only.
		/// </value>
		public double Distance {
			get {
				return distance;
			}
		}


		/// <value>
		///  Is pixel writable. Read-only
		/// </value>
		public bool Writable {
			get {
				return writable ;
			}
		}

		/// <summary>
		///   Create a new instance of DRAROVEL_PixelItem.
		/// </summary>
		public DRAROVEL_PixelItem(
		)
		{
		}

	}

	/// <summary>
	///   Class storing information about band in a file.
	/// </summary>
	public class DRAROVEL_PixelBand : DRAROVEL_Object
	{
        internal DRAROVEL_PixelBandContent content;
        internal DRAROVEL_PixelBandCoding  coding ;
        /// <summary>
        /// The skip-before, valid and skip-after bit counts describe how one band's value is laid
        /// out within its stored bits.
        /// </summary>
        internal uint                  sbc    ;
        internal uint                  vpx    ;
        internal uint                  sac    ;

        // Content of a band
        public DRAROVEL_PixelBandContent   Content
        {
            get
            {
                return content;
            }
        }

        // Coding of a band
        public DRAROVEL_PixelBandCoding    Coding
        {
            get
            {
                return coding ;
            }
        }

        // Numbers of bits before first valid bit
        public uint                    SkipBefore
        {
            get
            {
                return sbc;
            }
        }

        // Numbers of valid bits
        public uint                    ValidBits
        {
            get
            {
                return vpx;
            }
        }


        // Numbers of bits after last valid bit
        public uint                    SkipAfter
        {
            get
            {
                return sac;
            }
        }

        /// <summary>
        ///   Create a new instance of DRAROVEL_PixelBand.
        /// </summary>
        public DRAROVEL_PixelBand(
        ) : base ()
        {
        }

   }
}
