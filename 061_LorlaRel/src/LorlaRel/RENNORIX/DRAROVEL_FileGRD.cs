/**
 * @file FileGRD.cs
 * Support for ESRI Grid file format.
 */
using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Primary class for GRD format.
	/// </summary>
	public class DRAROVEL_FileGRD: DRAROVEL_FilePixel
	{
		#region .NET

		/// <summary>
		/// MetaObject for DRAROVEL_FileGRD.
		/// </summary>
		public class MetaClass: DRAROVEL_FilePixel.MetaClass
		{
			/// <summary>
			/// Shared Instance internal meta class
			/// </summary>
			public static readonly DRAROVEL_FileGRD.MetaClass Instance = new DRAROVEL_FileGRD.MetaClass() ;

			/// <inheritdoc/>
			protected internal MetaClass() : base() { }

			/// <inheritdoc/>
			override public Type ActualType()
			{
				return typeof( DRAROVEL_FileGRD ) ;
			}

			/// <inheritdoc/>
			override public Object @new()
			{
				return new DRAROVEL_FileGRD(  ) ;
			}

			/// <inheritdoc/>
			override public Object @new (
				string                             _path     ,
				DRAROVEL_Extent                         _ext      ,
				int                                _width    ,
				int                                _height   ,
				DRAROVEL_LayerPixelSubFormat            _subformat  ,
				int                                _ppi      ,
				DRAROVEL_CSCoordinateSystem             _cs
			)
			{
				return new DRAROVEL_FileGRD(
						   _path    ,
						   _ext     ,
						   _width   ,
						   _height  ,
						   _subformat  ,
						   _ppi     ,
						   _cs
					   ) ;
			}
		}
		#endregion

#pragma warning disable 1591

	   /// <summary>
	   /// Opened only by the full constructor; after the parameterless constructor it stays null,
	   /// and WriteGrid then returns without writing anything.
	   /// </summary>
	   protected internal DRAROVEL_FileStream fileStream ;
	   #region for .NET
		/// <summary>
		/// Keeps the base capabilities and adds one uncompressed Custom pixel format with the GRID
		/// subformat.
		/// </summary>
		protected internal override void prepareCapabilities() {

			base.prepareCapabilities();

			Capabilities.Add( new DRAROVEL_LayerPixelSubFormat (
									DRAROVEL_PixelFormat.Custom,
									false,
									DRAROVEL_PixelSubFormat.GRID,
									DRAROVEL_CompressionType.None,
									0
								)
							) ;
		}
		#endregion for .NET

		/// <summary>
		/// The stream is released before base teardown; FreeObject takes the reference by ref and
		/// its result is stored back into the field.
		/// </summary>
		protected internal override void doDestroy() {

			if( fileStream != null ) {
				object tmp_fileStream_ = fileStream ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp_fileStream_ );
				fileStream = (DRAROVEL_FileStream)tmp_fileStream_ ;
			}

			base.doDestroy();
		}
#pragma warning restore 1591

		/// <summary>
		/// Constructor required by VCL.
		/// </summary>
		public DRAROVEL_FileGRD() {}

		/// <summary>
		/// Create class instance .
		///
		/// </summary>
		/// <param name="_path">path to create file</param>
		/// <param name="_ext">full bitmap extent</param>
		/// <param name="_width">width on file (in pixels)</param>
		/// <param name="_height">height on file (in pixels, if not 0 then
		///   _ext.YMin and Result.Bounds.Top may be adjusted)</param>
		/// <param name="_subformat">
		///   expected pixels subformat</param>
		/// <param name="_ppi">writing resolution</param>
		/// <param name="_cs">
		///    coordinate system of image (may define coordinate
		///    system of containing layer)
		///  </param>
		public DRAROVEL_FileGRD( String                        _path    ,
							 DRAROVEL_Extent                    _ext     ,
							 int                           _width   ,
							 int                           _height  ,
							 DRAROVEL_LayerPixelSubFormat       _subformat,
							 int                           _ppi     ,
							 DRAROVEL_CSCoordinateSystem        _cs
		): base( _path, _ext, _width, _height, _subformat, _ppi, _cs ) {

			double asc_xdim ;
			int    test_height ;
			string header_text  ;
			byte[] header_bytes ;
			double asc_nodata ;
			// Cell size comes from the horizontal span divided by the pixel width, e.g. XMin 0,
			// XMax 100 and width 50 give 2.
			asc_xdim = ( _ext.XMax - _ext.XMin ) / _width  ;
			test_height = _height;
			// The row count is recomputed from the vertical span and that cell size so cells stay
			// square, e.g. YMin 0, YMax 60 and cell 2 give 30 rows even when _height is 25.
			if (LorlaRel.RTL.__Global.RoundS((_ext.YMax - _ext.YMin) / asc_xdim) != test_height)
				test_height = (int)LorlaRel.RTL.__Global.RoundS((_ext.YMax - _ext.YMin) / asc_xdim);
			asc_nodata = -9999;
			// WriteGrid clips against these values, so FHeight takes the recomputed row count
			// rather than the requested height.
			FWidth  = _width;
			FExtent = _ext;
			FHeight = test_height;
			try {
				// The header text is built with Format; CELLSIZE uses %.15s, which keeps at most
				// the first 15 characters of the cell-size text.
				header_text = LorlaRel.RTL.__Global.Format(   "NCOLS        %d\r\n" +
												   "NROWS        %d\r\n" + 
												   "XLLCORNER    %s\r\n" + 
												   "YLLCORNER    %s\r\n" + 
												   "CELLSIZE     %.15s\r\n" + 
												   "NODATA_VALUE %s\r\n", 
												   new object[] {
															_width,
															test_height,
															LorlaRel.RTL.__Global.DotFloatToStr( _ext.XMin ),
															LorlaRel.RTL.__Global.DotFloatToStr( _ext.YMin ),
															LorlaRel.RTL.__Global.DotFloatToStr( asc_xdim ),
															LorlaRel.RTL.__Global.DotFloatToStr( asc_nodata )
												   }
											   				   ) ;
				// The stream is created at the given path with this mode value, and the header is
				// written from position 0.
				fileStream = new DRAROVEL_FileStream( _path, 65280u ) ;
				fileStream.Position = 0;
				
				header_bytes = LorlaRel.RTL.__Global.ConvertAnsiString( header_text ) ;
				fileStream.Write(header_bytes, ( header_bytes != null ) ? header_bytes.Length : 0 );
			}
			finally {
				// Only the local byte array is cleared here; the stream stays open for later
				// WriteGrid calls and is released in doDestroy.
				header_bytes = null ;
			}
		}

		/// <inheritdoc/>
		override public void WriteGrid( int                      _x      ,
										int                      _y      ,
										float[][]                _grd
		)
		{
			int rowsCnt;
			int colsCnt;
			int i, j, num ;
			StringBuilder line ;
			byte[] buf ;

			if( fileStream == null ) return;

			// Row count comes from the outer array and column count from its first row, so every
			// row is assumed to be at least as long as row 0.
			rowsCnt = ( _grd != null ) ? _grd.Length : 0 ;
			colsCnt = ( _grd[0] != null ) ? _grd[0].Length : 0 ;

			// Clips the block to the raster, e.g. FHeight 30, _y 28 and 5 rows leave 2 rows to
			// write.
			if (rowsCnt + _y > FHeight) rowsCnt = FHeight - _y;
			if (colsCnt + _x > FWidth ) colsCnt = FWidth  - _x;

			// Number of decimal places per value, read from metadata with a default of 3.
			num = __Global.GisMetadataAsInteger( "DRAROVEL_LayerGRD.WritePrecision", 3 ) ;
			line = new StringBuilder() ;
			try {
				// Values are appended at the current stream position in row order; _x and _y are
				// used only for clipping, so callers must pass blocks in the order the text is
				// laid out.
				for (i = 0; i < rowsCnt; i++)
					for ( j = 0; j < colsCnt; j++) {
						line.Clear() ;
						line.Append( LorlaRel.RTL.__Global.DotFloatToStrPrec( _grd[i][j], num ) );
						// A line break follows only the raster's last column, e.g. FWidth 10
						// breaks after j 9 when _x is 0; a block that stops short of the right
						// edge ends with a space and does not start a new line.
						if (_x + j == FWidth - 1) line.Append("\r\n"); else line.Append(' ');
						buf = LorlaRel.RTL.__Global.ConvertAnsiString( line.ToString() );
						fileStream.Write( buf, ( buf != null ) ? buf.Length : 0 );
					}
			}
			finally {
				// The builder is released even if a write throws.
				object tmp_line_ = line ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp_line_ );
				line = (StringBuilder)tmp_line_ ;
			}
		}

		#region for .NET
		/// <inheritdoc/>
		override public DRAROVEL_FilePixel.MetaClass GetMetaClass(
		)
		{
			return DRAROVEL_FileGRD.MetaClass.Instance ;
		}
		#endregion for .NET
	}
}
