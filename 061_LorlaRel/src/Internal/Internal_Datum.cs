/*
 * Loads grid-shift tables and applies them to points. A grid is built from a stream or from a file
 * found by name. The stream is probed for a format, and the matching subclass parses it into
 * per-cell shift vectors that Transform adds to a point's X and Y and Inverse subtracts.
 * BuildFromFile locates the file and hands the opened stream to MetaClass.Factory, which routes to
 * BuildFromStream; that method asks each format's MetaClass to Prerecognize the stream before
 * constructing the subclass. The base constructor calls the subclass's loadFromStream, and a .gsb
 * file with several sub-grids yields a chain of grids linked through Next. Extent, cell sizes,
 * counts and Shifts are shared state that the loader fills and the interpolation reads.
 */
namespace Internal {
	using System ;
	using System.IO ;
	using System.IO.Compression ;
	using System.Linq ;
	using System.Xml.Serialization ;
	using System.Xml.XPath ;
	using System.Xml.Schema ;
	using System.Runtime.CompilerServices ;

	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;


	/// <summary>
	///   Base class for grid shift transformations.
	/// </summary>
	internal abstract class T_GridShift {


        /// <summary>
        /// Grid bounds in the same units as the points given to Transform; for .gsb grids these are
        /// radians with X as longitude. XMin and YMin anchor the cell index calculation.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Extent Extent ;
        /// <summary>
        /// Next sub-grid in the chain built by the .gsb loader; null for the last grid. Transform
        /// and Inverse use only this grid's own cells and do not follow the chain.
        /// </summary>
        public T_GridShift Next ;

        /// <summary>
        ///   Number of grid columns.
        /// </summary>
        protected internal int ColumnCount ;

        /// <summary>
        ///   Number of grid rows.
        /// </summary>
        protected internal int RowCount ;
        /// <summary>
        /// Shift vectors in row-major order at index row * ColumnCount + col, with row 0 at YMin
        /// and column 0 at XMin. The length must equal RowCount * ColumnCount for the lookups in
        /// doTransform to stay in range.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_Point[] Shifts ;
        /// <summary>
        /// Width of a grid cell in X units; dividing an X offset from Extent.XMin by it gives a
        /// fractional column position.
        /// </summary>
        protected internal double CellWidth ;

        /// <summary>
        ///   Height of a grid cell.
        /// </summary>
        protected internal double CellHeight ;

        /// <summary>
        ///   Internal load data from stream
        /// </summary>
        /// <param name="_stream"></param>
        protected internal  abstract void loadFromStream( LorlaRel.RENNORIX.DRAROVEL_BufferedStream _stream )  ;
        /// <summary>
        /// Adds a bilinearly interpolated shift to the point's X and Y, leaving Z and M as they
        /// are. The cell is found from the offset to Extent's lower-left corner. Positions outside
        /// the grid clamp to the edge row or column with a zero fraction, so they take the edge
        /// shift instead of extrapolating.
        /// </summary>
        protected internal virtual void doTransform( ref LorlaRel.RENNORIX.DRAROVEL_Point3D _point )  {
			Double gx ;
			Double gy ;
			Int32 row = 0 ;
			// Example: XMin 0, CellWidth 0.5 and X 1.2 give gx 2.4, col 2 and dx 0.4, so with 10
			// columns the shift blends column 2 at 0.6 and column 3 at 0.4.
			gx = ( _point.X - Extent.XMin ) / CellWidth ;
			Int32 col = ( Int32 ) ( LorlaRel.RTL.__Global.TruncS( gx ) ) ;
			Int32 nextCol ;
			Double dx = gx - col ;
			if ( col < 0 ) {
				col = 0 ;
				// row is still 0 at this point, so the neighbour column is column 0 and both X
				// samples come from the left edge.
				nextCol = row ;
				dx = 0 ;
			}
			else
			if ( col < ColumnCount - 1 ) {
				nextCol = col + 1 ;
			}
			else {
				// At or past the last column there is no right-hand neighbour, so both samples use
				// the last column and dx is dropped.
				col = ColumnCount - 1 ;
				nextCol = col ;
				dx = 0 ;
			}

			gy = ( _point.Y - Extent.YMin ) / CellHeight ;
			row = ( Int32 ) ( LorlaRel.RTL.__Global.TruncS( gy ) ) ;
			Double dy = gy - row ;
			Int32 nextRow ;
			// Rows clamp the same way as columns: below YMin to row 0, and at or past the top to
			// RowCount - 1, each with dy 0.
			if ( row < 0 ) {
				row = 0 ;
				nextRow = row ;
				dy = 0 ;
			}
			else
			if ( row < RowCount - 1 ) {
				nextRow = row + 1 ;
			}
			else {
				row = RowCount - 1 ;
				nextRow = row ;
				dy = 0 ;
			}

			// p00 and p10 are the lower pair of corners and p01 and p11 the upper pair; the first
			// digit marks the next column and the second the next row.
			LorlaRel.RENNORIX.DRAROVEL_Point p00 = ( Shifts[ row * ColumnCount + col ] );
			LorlaRel.RENNORIX.DRAROVEL_Point p10 = ( Shifts[ row * ColumnCount + nextCol ] );
			LorlaRel.RENNORIX.DRAROVEL_Point p01 = ( Shifts[ nextRow * ColumnCount + col ] );
			LorlaRel.RENNORIX.DRAROVEL_Point p11 = ( Shifts[ nextRow * ColumnCount + nextCol ] );

			// Interpolates along X on both rows first, then between the rows along Y; the X and Y
			// shift components are blended separately.
			Double lower = ( 1 - dx ) * p00.X + dx * p10.X ;
			Double upper = ( 1 - dx ) * p01.X + dx * p11.X ;
			Double shiftX = ( 1 - dy ) * lower + dy * upper ;

			lower = ( 1 - dx ) * p00.Y + dx * p10.Y ;
			upper = ( 1 - dx ) * p01.Y + dx * p11.Y ;
			Double shiftY = ( 1 - dy ) * lower + dy * upper ;

			_point.X = _point.X + shiftX ;
			_point.Y = _point.Y + shiftY ;


		}
        /// <summary>
        /// Takes one inverse step: the shift is sampled at _target's incoming X and Y rather than
        /// at _source, then _target is set to _source minus that shift. _target must therefore hold
        /// a starting estimate, such as _source itself; calling again with the result re-samples
        /// the shift at the new position. Cell lookup and clamping match doTransform.
        /// </summary>
        protected internal virtual void doInverse( LorlaRel.RENNORIX.DRAROVEL_Point3D _source, ref LorlaRel.RENNORIX.DRAROVEL_Point3D _target )  {
			Double gx ;
			Double gy ;
			Int32 col ;
			Int32 row = 0 ;
			gx = ( _target.X - Extent.XMin ) / CellWidth ;
			col = ( Int32 ) ( LorlaRel.RTL.__Global.TruncS( gx ) ) ;
			Int32 nextCol ;
			Double dx = gx - col ;
			if ( col < 0 ) {
				col = 0 ;
				nextCol = row ;
				dx = 0 ;
			}
			else
			if ( col < ColumnCount - 1 ) {
				nextCol = col + 1 ;
			}
			else {
				col = ColumnCount - 1 ;
				nextCol = col ;
				dx = 0 ;
			}

			gy = ( _target.Y - Extent.YMin ) / CellHeight ;
			row = ( Int32 ) ( LorlaRel.RTL.__Global.TruncS( gy ) ) ;
			Double dy = gy - row ;
			Int32 nextRow ;
			if ( row < 0 ) {
				row = 0 ;
				nextRow = row ;
				dy = 0 ;
			}
			else
			if ( row < RowCount - 1 ) {
				nextRow = row + 1 ;
			}
			else {
				row = RowCount - 1 ;
				nextRow = row ;
				dy = 0 ;
			}

			LorlaRel.RENNORIX.DRAROVEL_Point p00 = ( Shifts[ row * ColumnCount + col ] );
			LorlaRel.RENNORIX.DRAROVEL_Point p10 = ( Shifts[ row * ColumnCount + nextCol ] );
			LorlaRel.RENNORIX.DRAROVEL_Point p01 = ( Shifts[ nextRow * ColumnCount + col ] );
			LorlaRel.RENNORIX.DRAROVEL_Point p11 = ( Shifts[ nextRow * ColumnCount + nextCol ] );

			Double lower = ( 1 - dx ) * p00.X + dx * p10.X ;
			Double upper = ( 1 - dx ) * p01.X + dx * p11.X ;
			Double shiftX = ( 1 - dy ) * lower + dy * upper ;

			lower = ( 1 - dx ) * p00.Y + dx * p10.Y ;
			upper = ( 1 - dx ) * p01.Y + dx * p11.Y ;
			Double shiftY = ( 1 - dy ) * lower + dy * upper ;

			_target.X = _source.X - shiftX ;
			_target.Y = _source.Y - shiftY ;


		}


       /// <summary>
       /// Sets Next and an empty Extent before loading, so the loader can fill Extent in place. A
       /// null stream skips loading, which the .gsb loader uses to create empty grids for later
       /// sub-grids.
       /// </summary>
       public T_GridShift( System.IO.Stream _strm ) {
           Next = null ;
            Extent =
                    LorlaRel.RENNORIX.__Global.GisExtent( 0.0, 0.0, 0.0, 0.0 )
                ;
           if ( _strm == null )
               return ;

           // The buffered wrapper is released in the finally block whether or not loadFromStream
           // throws; all grid data has been copied into fields by then.
           var lFile = new LorlaRel.RENNORIX.DRAROVEL_BufferedStream( _strm ) ;
           try
           {
               loadFromStream( lFile ) ;
           }
           finally {
              object lObj = lFile ;
              LorlaRel.RTL.__Global.FreeObject( ref lObj ) ;
           }

        }

        /// <summary>
        ///   Transform point { Node level }
        /// </summary>
        /// <param name="_point">
        ///   node (input/output)
        /// </param>
        public void Transform( ref LorlaRel.RENNORIX.DRAROVEL_Point3D _point )
        {
            doTransform( ref _point ) ;
        }

        /// <summary>
        ///   Inverse transformation
        /// </summary>
        /// <param name="_source">
        ///   input node
        /// </param>
        /// <param name="_target">
        ///   output node
        /// </param>
        public void Inverse( LorlaRel.RENNORIX.DRAROVEL_Point3D _source, ref LorlaRel.RENNORIX.DRAROVEL_Point3D _target )
        {
            doInverse( _source, ref _target ) ;
        }

        /// <summary>
        ///   Recognize format
        /// </summary>
        /// <param name="_strm"> Source stream </param>
        /// <returns> True if recognized </returns>
        public static bool Recognize( System.IO.Stream _strm ) {
			throw new Exception("abstract method");
        }

        /// <summary>
        /// Uses the base MetaClass, so the format is chosen by probing the stream in
        /// BuildFromStream; returns null when no format recognises it.
        /// </summary>
        public static T_GridShift CreateFromStream(System.IO.Stream _strm) {
            return BuildFromStream( MetaClass.Instance, _strm ) ;
        }

        public static T_GridShift CreateFromFile( string _name ) {
            return BuildFromFile( MetaClass.Instance , _name ) ;
        }

		public virtual T_GridShift.MetaClass GetMetaClass() {
			return T_GridShift.MetaClass.Instance ;
		}

		public static bool Recognize( T_GridShift.MetaClass aInst, System.IO.Stream _strm ) {
			bool result = default(bool) ;
			return result ;
		}

		/// <summary>
		/// Probes .gsb first, then .ttkgs. The .gsb probe restores the stream position, so a chosen
		/// constructor reads from where probing began. Returns null when neither matches.
		/// </summary>
		public static T_GridShift BuildFromStream(T_GridShift.MetaClass aInst, System.IO.Stream _strm) {
			T_GridShift result = null ;
			if ( (T_GridShiftGsb.MetaClass.Instance).Prerecognize( _strm ) ) {
				result = new T_GridShiftGsb( _strm ) ;
			}
			else
				if ( (T_GridShiftTtkgs.MetaClass.Instance).Prerecognize( _strm ) ) {
				result = new T_GridShiftTtkgs( _strm ) ;
			}
			return result ;
		}

		/// <summary>
		/// Tries the name as given, then with .gsb, then with .ttkgs, and each try searches up to
		/// three folders, so the first existing file in that order wins. Returns null without error
		/// when nothing is found, but any exception while opening or parsing becomes a bad-format
		/// EGIS_Exception carrying the path.
		/// </summary>
		public static T_GridShift BuildFromFile(T_GridShift.MetaClass aInst, string _path) {
			T_GridShift result ;
			LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream Files ;
			try {
				result = null ;
				Files = null ;
				try {

					// try: is file absolute? { current folder }
					if ( Files == null )
						Files = try_nadgrid( _path, "" ) ;

					// try: .gsb { current folder }
					if ( Files == null ) {
						Files = try_nadgrid( _path, ".gsb" ) ;
					}

					// try: .ttkgs { current folder }
					if ( Files == null ) {
						Files = try_nadgrid( _path, ".ttkgs" ) ;
					}

					if ( Files != null )
					{
						// Factory on the base MetaClass calls BuildFromStream, which loads the
						// whole grid inside the constructor, so the file stream can be freed right
						// after.
						result = aInst.Factory( ( System.IO.Stream )Files );
					}
				}
				finally {
					object lObj = Files ;
					LorlaRel.RTL.__Global.FreeObject( ref lObj ) ;
				}
			}
			catch(Exception)
			{
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEBADFORMAT ), _path, 0 );
			}
			return result;
		}
		


        /// <summary>
        ///   Try load a grid
        /// </summary>
        /// <param name="_path"> </param>
        /// <param name="_ext"> </param>
        /// <returns> </returns>
        internal static LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream try_nadgrid( string _path, string _ext )
        {

            // try executing folder
            var lFolder = LorlaRel.RENNORIX.DRAROVEL_Utils.ExecutingFolder() ;
            // Names are built by plain concatenation; no separator is inserted between lFolder and
            // _path.
            string lName ;
            lName = lFolder + _path + _ext ;
            LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream result = null ;

            if ( LorlaRel.RTL.__Global.FileExists( lName ) ) {
                result = new LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream( lName, LorlaRel.RENNORIX.DRAROVEL_StreamMode.Read ) ;
                return result;
            }

            // try folder DATUMS include sub folder
            lName =
                lFolder + "Datums" + new String( LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1 )
                + _path + _ext
            ;
            if ( LorlaRel.RTL.__Global.FileExists( lName ) ) {
                result = new LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream( lName, LorlaRel.RENNORIX.DRAROVEL_StreamMode.Read ) ;
                return result;
            }

            // try folder from metadata
            lFolder =
                LorlaRel.RENNORIX.__Global.GetPathDirSep(
                      LorlaRel.RENNORIX.__Global.GisMetadata().get_Values( "DRAROVEL_CSTransformGridShift.Folder" )
                    )
            ;
            // An empty metadata value skips this location, leaving result null.
            if ( lFolder != "" )
            {
                lName =
                    lFolder
                    + new String( LorlaRel.RENNORIX.__Global.GisEnvironmentInfo().DirSep, 1 )
                    + _path + _ext
                ;
                if ( ( LorlaRel.RTL.__Global.FileExists( lName ) ) ) {
                    result = new LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream ( lName, LorlaRel.RENNORIX.DRAROVEL_StreamMode.Read );
                    return result;
                }
            }

            // null here means the file was in none of the three locations.
            return result;
        }

		public class MetaClass {
		
			public static readonly T_GridShift.MetaClass Instance ;
		
		
			protected internal MetaClass() {
			}
		
			static MetaClass() {
				Instance = new T_GridShift.MetaClass();
			}
		
			public virtual System.Type ActualType() {
				return typeof(T_GridShift);
			}
		
			public static implicit operator System.Type(T_GridShift.MetaClass aInst) {
				return aInst.ActualType();
			}
			public virtual object @new( System.IO.Stream _strm ) {
				throw new Exception("abstract method");
			}
		
			/// <summary>
			/// Each format tried by BuildFromStream must override this, because the base version
			/// throws.
			/// </summary>
			public virtual bool Prerecognize( System.IO.Stream _strm ) {
				throw new Exception("abstract method");
			}
			
			public virtual T_GridShift Factory( System.IO.Stream _strm ) {
				return T_GridShift.BuildFromStream( this , _strm ) ;
			}

			public virtual T_GridShift Factory( string _name ) {
				return T_GridShift.BuildFromFile( this , _name ) ;
			}
		}
	}

}

namespace Internal {
	using System ;
	using System.IO ;
	using System.IO.Compression ;
	using System.Linq ;
	using System.Xml.Serialization ;
	using System.Xml.XPath ;
	using System.Xml.Schema ;

	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;




	/// <summary>
	///   Grid shift transformation read from a .gsb file.
	/// </summary>
	internal class T_GridShiftGsb : T_GridShift {



		/// <summary>
		///   Internal load data from stream
		/// </summary>
		/// <param name="_stream"></param>
		protected internal override void loadFromStream( LorlaRel.RENNORIX.DRAROVEL_BufferedStream _stream ){



			T_GsbReader lCtx;
			Int64 lOrecCount;
			Int64 lSrecCount;
			Int64 lFileCount;
			string lType;
			string lVersion;
			string lDatumFrom;
			string lDatumTo;
			Double lMajorFrom;
			Double lMinorFrom;
			Double lMajorTo;
			Double lMinorTo;
			string lSubName;
			string lParent;
			string lCreated;
			string lUpdated;
			Double lSouth;
			Double lNorth;
			Double lEast;
			Double lWest;
			Double lLatInc;
			Double lLonInc;
			Int64 lCount;
			Int32 lSize;
			Single lLatShift;
			Single lLonShift;
			Int32 lIdx;
			Int32 lRow;
			Double lScale;
			T_GridShift lGrid;

			// Parses a binary .gsb file as a run of 8-character tags, each followed by a value.
			// The file holds the overview header, then one or more sub-grid headers each followed
			// by GS_COUNT shift records, and ends at an END tag. Only the unit type, bounds,
			// increments and counts feed the grid; the other header values are read just to
			// advance the stream.
			lCtx = new T_GsbReader();
			lCtx._strm = _stream;
			lScale = 0;
			try {
				expectTag( ref lCtx, "NUM_OREC" );
				lOrecCount = readInt64( ref lCtx );
				expectTag( ref lCtx, "NUM_SREC" );
				lSrecCount = readInt64( ref lCtx );
				expectTag( ref lCtx, "NUM_FILE" );
				lFileCount = readInt64( ref lCtx );
				expectTag( ref lCtx, "GS_TYPE" );
				lType = readTag( ref lCtx );
				// The unit type sets the divisor that turns file values into degrees before
				// conversion to radians. For example, with SECONDS a value of 3600 becomes 1
				// degree, about 0.01745 radians. Any other type rejects the file.
				if ( lType == "SECONDS" ) {
					lScale = 3600;
				}
				else
				if ( lType == "MINUTES" ) {
					lScale = 60;
				}
				else
				if ( lType == "DEGREES" ) {
					lScale = 1;
				}
				else {
					LorlaRel.RTL.__Global.Abort();
				}

				expectTag( ref lCtx, "VERSION" );
				lVersion = readTag( ref lCtx );
				// Either of two tag spellings is accepted before each datum name.
				expectTagEither( ref lCtx, "SYSTEM_F", "DATUM_F" );
				lDatumFrom = readTag( ref lCtx );
				expectTagEither( ref lCtx, "SYSTEM_T", "DATUM_T" );
				lDatumTo = readTag( ref lCtx );
				expectTag( ref lCtx, "MAJOR_F" );
				lMajorFrom = readDouble( ref lCtx );
				expectTag( ref lCtx, "MINOR_F" );
				lMinorFrom = readDouble( ref lCtx );
				expectTag( ref lCtx, "MAJOR_T" );
				lMajorTo = readDouble( ref lCtx );
				expectTag( ref lCtx, "MINOR_T" );
				lMinorTo = readDouble( ref lCtx );

				// The first sub-grid fills this object; later ones go into new grids appended
				// through Next.
				lGrid = this;

				expectTag( ref lCtx, "SUB_NAME" );
				while ( true ) {
					lSubName = readTag( ref lCtx );
					expectTag( ref lCtx, "PARENT" );
					lParent = readTag( ref lCtx );
					expectTag( ref lCtx, "CREATED" );
					lCreated = readTag( ref lCtx );
					expectTag( ref lCtx, "UPDATED" );
					lUpdated = readTag( ref lCtx );
					expectTag( ref lCtx, "S_LAT" );
					lSouth = readDouble( ref lCtx );
					expectTag( ref lCtx, "N_LAT" );
					lNorth = readDouble( ref lCtx );
					expectTag( ref lCtx, "E_LONG" );
					lEast = readDouble( ref lCtx );
					expectTag( ref lCtx, "W_LONG" );
					lWest = readDouble( ref lCtx );

					expectTag( ref lCtx, "LAT_INC" );
					lLatInc = readDouble( ref lCtx );

					expectTag( ref lCtx, "LONG_INC" );
					lLonInc = readDouble( ref lCtx );

					expectTag( ref lCtx, "GS_COUNT" );
					lCount = readInt64( ref lCtx );

					// Counts include both boundary lines, hence the +1: W_LONG 3600, E_LONG 0 and
					// LONG_INC 300 give 12 intervals and 13 columns. West minus east is positive
					// only when the file stores the west bound above the east bound.
					lGrid.ColumnCount = ( Int32 )( LorlaRel.RTL.__Global.RoundS((lWest - lEast) / lLonInc) + 1);
					lGrid.RowCount = ( Int32 )( LorlaRel.RTL.__Global.RoundS((lNorth - lSouth) / lLatInc) + 1);
					// Longitudes are negated, so the file's W_LONG becomes XMin and E_LONG becomes
					// XMax; latitudes keep their sign.
					lGrid.Extent.XMin = (-lWest / lScale) * Math.PI / 180;
					lGrid.Extent.XMax = (-lEast / lScale) * Math.PI / 180;
					lGrid.Extent.YMin = (lSouth / lScale) * Math.PI / 180;
					lGrid.Extent.YMax = (lNorth / lScale) * Math.PI / 180;
					lGrid.CellWidth = (lLonInc / lScale) * Math.PI / 180;
					lGrid.CellHeight = (lLatInc / lScale) * Math.PI / 180;
					// The product is taken in Int64 so large counts cannot overflow before the
					// comparison, and GS_COUNT must fit Int32 because it sizes the Shifts array.
					if ( ( lGrid.ColumnCount <= 0 ) || ( lGrid.RowCount <= 0 ) ||
					     ( lCount <= 0 ) || ( lCount > Int32.MaxValue ) ||
					     ( lCount != ( Int64 )lGrid.RowCount * ( Int64 )lGrid.ColumnCount ) ) {
						LorlaRel.RTL.__Global.Abort();
					}
					lSize = ( Int32 )(lCount);


					// Allocates Shifts when it is null; every element is then written by the loops
					// below.
					Array.Resize<LorlaRel.RENNORIX.DRAROVEL_Point>( ref lGrid.Shifts, lSize);


					lIdx = 0;
					int iMax1 = lGrid.RowCount;
					lRow = 1;
					while(lRow <= iMax1) {
						// lIdx starts one past the end of the current row and is decremented
						// before each write, so a row's first record lands in its highest column.
						// With 3 columns, file row 1 fills indices 2, 1, 0 and row 2 fills 5, 4,
						// 3, so rows fill upward from index 0 at the south edge.
						lIdx = lRow * lGrid.ColumnCount;
						int iMax = lGrid.ColumnCount;
						int lCol = 1;
						while(lCol <= iMax) {
							lIdx = lIdx - 1 ;
							lLatShift = readSingle( ref lCtx );
							lLonShift = readSingle( ref lCtx );
							// Each record stores the latitude shift first and the longitude shift
							// second. The point takes X from the negated longitude shift and Y
							// from the latitude shift, both scaled to radians.
							lGrid.Shifts[lIdx] = LorlaRel.RENNORIX.__Global.GisPoint(( -lLonShift / lScale) * Math.PI / 180,( lLatShift / lScale) * Math.PI / 180);
							// The two remaining values of each record are read only to advance to
							// the next record.
							readSingle( ref lCtx );
							readSingle( ref lCtx );
							lCol = lCol + 1;
						}
						lRow = lRow + 1;
					}

					// Any tag other than END is taken as the start of the next sub-grid header, so
					// the loop resumes by reading that sub-grid's name value.
					if ( T_GridShiftGsb.readTag( ref lCtx ) == "END" ) {
						break;
					}

					// A null stream makes the constructor skip loading; this loop fills the new
					// grid's fields directly.
					lGrid.Next = new T_GridShiftGsb( null );
					lGrid = lGrid.Next;
				}
			}
			catch(Exception)
			{
				// Any exception raised while parsing, including the rejections above, is replaced
				// by a bad-format EGIS_Exception tagged gsb.
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEBADFORMAT ), "gsb", 0 );
			}


		}

        /// <summary>
        ///   Recognize format
        /// </summary>
        /// <param name="_strm"> Source stream </param>
        /// <returns> True if recognized </returns>
        public static bool RecognizeGsb( System.IO.Stream _strm ) {
            return RecognizeGsb( T_GridShiftGsb.MetaClass.Instance, _strm ) ;
        }

	   public override T_GridShift.MetaClass GetMetaClass() {
		   return T_GridShiftGsb.MetaClass.Instance ;
	   }

        public T_GridShiftGsb( System.IO.Stream _strm ) : base( _strm ) {
		}
	   
		/// <summary>
		/// Reads the first 8 characters and checks for the NUM_OREC tag, which the loader also
		/// expects first. The finally block restores the starting position even when the read
		/// throws, so the real loader starts at the header.
		/// </summary>
		public static bool RecognizeGsb( T_GridShift.MetaClass aInst, System.IO.Stream _strm ) {
			bool result;
			long lPos;
			string lTag = null ;

			lPos = _strm.Position;
			try {
				LorlaRel.RENNORIX.DRAROVEL_BufferedStream lReader = new LorlaRel.RENNORIX.DRAROVEL_BufferedStream( _strm );
				try {
					lReader.ReadString( ref lTag, 8 );
					result = LorlaRel.RTL.__Global.Trim(lTag) == "NUM_OREC";
				}
				finally {
					object lObj = lReader ;
					LorlaRel.RTL.__Global.FreeObject( ref lObj ) ;
				}
			}
			finally {
				_strm.Position = lPos;
			}
			return result;
		}

		/// <summary>
		///   Reading context of a .gsb file.
		/// </summary>
		internal struct T_GsbReader {
			public LorlaRel.RENNORIX.DRAROVEL_BufferedStream _strm;
		}
		/// <summary>
		/// Tags and string values are both 8 characters; trimming removes padding so comparisons
		/// use the bare text.
		/// </summary>
		internal static string readTag( ref T_GsbReader _ctx ) {
			string result;

			string lText = null;

			_ctx._strm.ReadString(ref lText,8);
			result = LorlaRel.RTL.__Global.Trim(lText);
			return result;
		}
		/// <summary>
		/// Returns the tag read; a mismatch is rejected through Abort inside the loader's try
		/// block.
		/// </summary>
		internal static string expectTag( ref T_GsbReader _ctx, string _tag )
		{
			string result;
			result = T_GridShiftGsb.readTag( ref _ctx );
			if ( result != _tag )
				LorlaRel.RTL.__Global.Abort();


			return result;
		}
		internal static string expectTagEither( ref T_GsbReader _ctx, string _tag, string _altTag ) {
			string result;
			result = T_GridShiftGsb.readTag( ref _ctx );
			if ( ( result != _tag ) && ( result != _altTag ) )
				LorlaRel.RTL.__Global.Abort();

			return result;
		}
		internal static bool isEndTag( ref T_GsbReader _ctx ) {
			bool result;

			result = LorlaRel.RTL.__Global.Copy(T_GridShiftGsb.readTag( ref _ctx ), 1, 4) == "END ";
			return result;
		}
		/// <summary>
		/// Numeric values are read as raw binary from the buffered stream, in whatever byte order
		/// DRAROVEL_BufferedStream uses.
		/// </summary>
		internal static long readInt64( ref T_GsbReader _ctx ) {
			long result = 0;
			_ctx._strm.ReadInt64(ref result);


			return result;

		}
		internal static double readDouble( ref T_GsbReader _ctx ) {
			double result = 0;
			_ctx._strm.ReadDouble(ref result);

			return result ;
		}
		internal static float readSingle( ref T_GsbReader _ctx ) {
			float result = 0;
			_ctx._strm.ReadSingle(ref result);
			return result;
		}


		/// <summary>
		/// Descriptor for .gsb. Its Instance hides the base Instance, and BuildFromStream calls its
		/// Prerecognize to pick this format.
		/// </summary>
		public class MetaClass : T_GridShift.MetaClass {
		
			public static new readonly T_GridShiftGsb.MetaClass Instance ;
		
		
			protected internal MetaClass() {
			}
		
			static MetaClass() {
				Instance = new T_GridShiftGsb.MetaClass();
			}
		
			public override System.Type ActualType() {
				return typeof(T_GridShiftGsb);
			}
		
			public override bool Prerecognize( System.IO.Stream _strm ) {
				return T_GridShiftGsb.RecognizeGsb( this , _strm );
			}

			public override object @new( System.IO.Stream _strm ) {
				return new T_GridShiftGsb( _strm );
			}
		}
	}

}
